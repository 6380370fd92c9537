namespace Assets.utils
{
    public static class ArrayUtils
    {
        /// <summary>
        /// Rotates the array left by one in place: the first element becomes the last.
        /// </summary>
        public static void ShiftLeft<T>(this T[] array)
        {
            var first = array[0];
            System.Array.Copy(array, 1, array, 0, array.Length - 1);
            array[array.Length - 1] = first;
        }
    }
}

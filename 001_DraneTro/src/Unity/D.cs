namespace DraneTro.Unity
{
    /// <summary>
    /// Short logging helpers: the arguments are joined with spaces into one engine log line.
    /// </summary>
    public static class D
    {
        public static void Log(params object[] args)
        {
            UnityEngine.Debug.Log(string.Join(" ", args));
        }

        public static void Error(params object[] args)
        {
            UnityEngine.Debug.LogError(string.Join(" ", args));
        }
    }
}

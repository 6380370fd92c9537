// Stand-in for UnityEngine.RectTransformUtility: every canvas here is screen-space overlay, so a screen point is a world point.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// As in Unity, true whenever the rect's plane is hit, inside the rect or not; the overlay has no camera.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }

        /// <summary>
        /// The point relative to the rect's pivot, in its local units; rotation is not applied.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            var offset = screenPoint - (Vector2)rect.position;
            var scale = rect.lossyScale;
            localPoint = new Vector2(offset.x / scale.x, offset.y / scale.y);
            return true;
        }
    }
}

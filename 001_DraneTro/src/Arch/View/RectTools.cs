using UnityEngine;

namespace DraneTro.Arch.View
{
    public static class RectTools
    {
        public enum Corner
        {
            TopLeft,
            TopCenter,
            MiddleLeft,
        }

        /// <summary>
        /// The anchoredPosition that puts the given corner of a rect at cornerPos, y growing upward.
        /// Example: TopLeft, size (200, 100), pivot (0.5, 0.5) shifts the corner by (100, -50).
        /// </summary>
        public static Vector2 CornerPositionToAnchored(Vector2 cornerPos, Vector2 pivot, Vector2 size, Corner corner)
        {
            float cornerX = corner == Corner.TopCenter ? 0.5f : 0f;
            float cornerY = corner == Corner.MiddleLeft ? 0.5f : 1f;
            return new Vector2(cornerPos.x + size.x * (pivot.x - cornerX), cornerPos.y + size.y * (pivot.y - cornerY));
        }

        /// <summary>
        /// Anchors stretch along an axis when they differ, so the size follows the parent.
        /// </summary>
        public static bool IsStretchAnchors(float min, float max)
        {
            return min != max;
        }

        public static void SetCenterAnchors(out float min, out float max)
        {
            min = 0.5f;
            max = 0.5f;
        }

        public static void SetStretchAnchors(out float min, out float max)
        {
            min = 0f;
            max = 1f;
        }
    }
}

// Stand-in for Unity's keyboard and pointer input: the host presses and releases keys and moves the pointer between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        P = 112,
        LeftControl = 306
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> m_held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> m_downFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> m_upFrame = new Dictionary<KeyCode, int>();
        private static bool m_mousePressed;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only the primary button (0, a touch on a phone) can be held.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && m_mousePressed;
        }

        public static bool GetKey(KeyCode key)
        {
            return m_held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return m_downFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            int frame;
            return m_upFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        /// <summary>
        /// Host side: GetKeyDown answers true during the next frame, GetKey until the release.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            m_held.Add(key);
            m_downFrame[key] = Time.frameCount + 1;
        }

        /// <summary>
        /// Host side: GetKeyUp answers true during the next frame.
        /// </summary>
        public static void ReleaseKey(KeyCode key)
        {
            m_held.Remove(key);
            m_upFrame[key] = Time.frameCount + 1;
        }

        /// <summary>
        /// Host side: puts the pointer at a screen point, with the primary button held or not.
        /// </summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            m_mousePressed = pressed;
        }
    }
}

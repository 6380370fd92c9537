// Stand-in for UnityEngine.Camera: nothing is rendered; a world point is projected onto a 1920x1080 screen.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private const float m_screenWidth = 1920f;
        private const float m_screenHeight = 1080f;
        [SerializeField] private float m_FieldOfView = 60f;

        /// <summary>
        /// The first enabled camera tagged "MainCamera", as in Unity.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var camera in FindObjectsOfType<Camera>())
                    if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera")) return camera;
                return null;
            }
        }

        /// <summary>
        /// Pixels from the bottom left, and the depth in front of the camera as z. The camera looks
        /// along +z: its rotation is not applied, as positions here ignore rotation.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = position - transform.position;
            var scale = m_screenHeight * 0.5f / (v.z * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad));
            return new Vector3(m_screenWidth * 0.5f + v.x * scale, m_screenHeight * 0.5f + v.y * scale, v.z);
        }
    }
}

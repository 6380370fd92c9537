/*
 * Holds camera shake tuning values as an asset made from the Create menu, so one settings file can
 * be shared.
 */
using System;
using UnityEngine;

namespace Utilities.CameraShake
{
    [CreateAssetMenu(fileName = "Shake Settings", menuName = "Utilities/Camera Shake Settings")]
    public sealed class CameraShakeSettings : ScriptableObject
    {
        [Tooltip("The maximum number of shakes to perform.")]
        public int numberOfShakes = 2;

        [Tooltip(" The amount to shake in each direction.")]
        public Vector2 shakeAmount = Vector3.one;

        [Tooltip("The amount to rotate in each direction.")]
        public float rotationAmount = 1f;

        [Tooltip("The initial distance for the first shake.")]
        public float distance = .1f;

        [Tooltip("The speed multiplier for the shake.")]
        public float speed = 50f;

        /// <summary>
        /// Range only limits the Inspector slider to 0–1; assignments from code are not clamped.
        /// </summary>
        [Range(0, 1)]
        [Tooltip("The decay speed. Higher values will stop shaking sooner.")]
        public float decay = 0.2f;

        public bool useUnscaledTime = true;
    }
}

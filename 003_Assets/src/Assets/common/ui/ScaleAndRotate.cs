/*
 * Spins the object about Z at speed degrees per second and pulses its scale between 1−scale and
 * 1+scale, on unscaled time.
 */
using UnityEngine;
namespace Assets.common.ui {
    public class ScaleAndRotate : MonoBehaviour {
        public float speed;
        public float scale;
        public float scaleSpeed;

        private void Update () {
            transform.Rotate (Vector3.forward, speed * Time.unscaledDeltaTime);
            transform.localScale = Vector3.one + Vector3.one * scale * Mathf.Sin (Time.unscaledTime * scaleSpeed);
        }
    }
}

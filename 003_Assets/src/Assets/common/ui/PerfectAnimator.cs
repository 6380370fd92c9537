/*
 * Plays a one-shot intro, hold and outro on a CanvasGroup's RectTransform, moving alpha, anchored
 * position and scale from start to middle values, holding, then on to end values. Awake records
 * the resting position and scale and builds a single sequence, which Play restarts. Positions are
 * offsets added to the resting position, and scales are multiplied per axis by the resting scale.
 * The started and completed events are steps at the two ends of that sequence.
 */
using UnityEngine;
using UnityEngine.Events;

using DraneTro.Tweens;

namespace Assets.common.ui {
    public class PerfectAnimator : MonoBehaviour {

        public CanvasGroup m_group;
        [Header ("Alpha")]
        public float m_startAlpha = 0;
        public float m_endAlpha = 0;

        [Header ("Duration")]
        public float m_inDuration = 1;
        public float m_duration = 1;
        public float m_outDuration = 1;

        public EasingType m_inEasing;
        public EasingType m_outEasing;

        public float m_middleAlpha = 1;

        [Header ("Scale")]
        public Vector3 m_startScale = Vector3.one;
        public Vector3 m_middleScale = Vector3.one;
        public Vector3 m_endScale = Vector3.one;

        [Header ("Position (offset)")]
        public Vector2 m_startPosition = Vector2.zero;
        public Vector2 m_middlePosition = Vector2.zero;
        public Vector2 m_endPosition = Vector2.zero;

        public UnityEvent m_onStarted;
        public UnityEvent m_onCompleted;

        TweenSequence m_tween;
        Vector2 m_initialPosition;
        Vector3 m_initialScale;

        void Awake () {
            // The cast requires the group to sit on a RectTransform. The resting values are
            // captured only here, so every later Play animates around them.
            var transform = (RectTransform) m_group.transform;
            m_initialPosition = transform.anchoredPosition;
            m_initialScale = transform.localScale;
            InitializeTween ();
        }

        private void InitializeTween () {
            var transform = (RectTransform) m_group.transform;
            // The sequence is built once, so inspector changes made after Awake do not reach it.
            m_tween = Tween.sequence ();

            if (m_onStarted != null) {
                m_tween.Add (Tween.invoke (() => {
                    m_onStarted.Invoke ();
                }));
            }

            // A zero duration leaves out the whole phase. For example, with m_inDuration 0 nothing
            // sets the values until the outro begins from the middle values.
            if (m_inDuration != 0) {
                var ease = m_inEasing.GetEase ();
                // The three tracks run together with one ease. With m_startScale (0.5,0.5,1) and a
                // resting scale (2,2,1), the scale starts at (1,1,1).
                var parallelTween = Tween.parallel (
                    Tween.fromTo (m_startAlpha, m_middleAlpha, m_inDuration, ease, SetAlpha),
                    Tween.moveRectFromTo (transform, m_initialPosition + m_startPosition,
                        m_initialPosition + m_middlePosition, m_inDuration, ease),
                    Tween.scaleFromTo (transform, Vector3.Scale (m_initialScale, m_startScale),
                        Vector3.Scale (m_initialScale, m_middleScale), m_inDuration, ease)
                );
                m_tween.Add (parallelTween);
            }

            if (m_duration != 0) {
                // This is the hold between the two phases; nothing changes while it runs.
                var delay = Tween.delay (m_duration);
                m_tween.Add (delay);
            }

            if (m_outDuration != 0) {
                var ease = m_outEasing.GetEase ();
                var parallelTween = Tween.parallel (
                    Tween.fromTo (m_middleAlpha, m_endAlpha, m_outDuration, ease, SetAlpha),
                    Tween.moveRectFromTo (transform, m_initialPosition + m_middlePosition,
                        m_initialPosition + m_endPosition, m_outDuration, ease),
                    Tween.scaleFromTo (transform, Vector3.Scale (m_initialScale, m_middleScale),
                        Vector3.Scale (m_initialScale, m_endScale), m_outDuration, ease)
                );
                m_tween.Add (parallelTween);
            }

            if (m_onCompleted != null) {
                m_tween.Add (Tween.invoke (() => {
                    m_onCompleted.Invoke ();
                }));
            }
        }

        [ContextMenu ("Play")]
        public void Play () {
            // Cancelling first lets Play be called during a run and start the same sequence over.
            m_tween.Cancel ();
            gameObject.StartTween (m_tween);
        }

        private void SetAlpha (float a) {
            // Both alpha tweens report through this setter.
            m_group.alpha = a;
        }
    }
}

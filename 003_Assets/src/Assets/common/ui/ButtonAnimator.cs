/*
 * Scales a UI element down while a pointer is held on it and springs it back on release. One tween
 * slot means each new press or release replaces the animation in flight, and the static settings
 * make every instance animate alike.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using DraneTro;
using DraneTro.Tweens;
using DraneTro.Unity;

using static DraneTro.Tweens.Easings;

namespace Assets.common.ui {
    public sealed class ButtonAnimator : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
        private static float m_pressDuration = .08F;

        private static float m_releaseDuration = .15F;

        private static Vector3 m_pressedScale = Vector3.one * .9f;

        private static TweenEase m_pressEase = Linear;

        private static TweenEase m_releaseEase = BackEaseOut;

        private TweenBase m_tween = Tween.idle ();
        private Vector3 m_initialScale;

        public void OnPointerDown (PointerEventData eventData) {
            // The previous tween is completed before the scale is read, so a release still playing
            // does not leave a partly shrunk size recorded as the resting scale.
            m_tween.Complete ();
            m_initialScale = transform.localScale;
            // The target is the resting scale times 0.9 on each axis; for example, (2,2,1) shrinks
            // to (1.8,1.8,0.9).
            m_tween = Tween.scaleFromTo (transform, transform.localScale,
                    Vector3.Scale (m_initialScale, m_pressedScale), m_pressDuration, m_pressEase);
            gameObject.StartTween (m_tween);
        }

        public void OnPointerUp (PointerEventData eventData) {
            // The release starts from the current scale, so lifting mid-press grows back from the
            // partly shrunk size.
            m_tween.Cancel ();
            m_tween = Tween.scaleFromTo (transform, transform.localScale, m_initialScale,
                    m_releaseDuration, m_releaseEase);
            gameObject.StartTween (m_tween, TweenStartMode.RestartIfAlreadyRunning);
        }
    }
}

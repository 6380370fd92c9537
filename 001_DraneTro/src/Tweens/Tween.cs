/*
 * Factory helpers for tweens: sequences, parallel groups, delays, one-shot callbacks and
 * interpolations over a duration. Every interpolation is a TweenAction that maps eased progress t
 * to from + (to - from) * t and hands the result to a setter. On start the setter receives the
 * from value; on completion it receives the to value.
 */
using System;
using UnityEngine;

namespace DraneTro.Tweens
{
    public static class Tween
    {
        public static TweenSequence sequence(params TweenBase[] tweens)
        {
            return new TweenSequence(tweens);
        }

        public static TweenBase parallel(params TweenBase[] tweens)
        {
            return new TweenParallel(tweens);
        }

        /// <summary>
        /// Does nothing and finishes on the first frame it runs.
        /// </summary>
        public static TweenBase idle()
        {
            return new TweenAction(0, null, null, null, null);
        }

        public static TweenBase delay(float duration, Action onStart = null, Action onComplete = null)
        {
            return new TweenAction(duration, null, null, onStart, onComplete);
        }

        public static TweenBase invoke(Action action)
        {
            // The action runs in OnComplete, so it fires when the zero-length tween finishes,
            // after any externStart callback.
            return new TweenAction(0, null, null, null, action);
        }

        /// <summary>
        /// A null ease is linear.
        /// </summary>
        public static TweenBase fromTo(float from, float to, float duration, TweenEase ease, Action<float> onUpdate)
        {
            // Example: from 10 to 20, linear, halfway through the duration gives onUpdate(15). An
            // ease like BackEaseOut returns t above 1, so values pass beyond the to value.
            return new TweenAction(duration, ease, t => onUpdate(from + (to - from) * t), null, null);
        }

        public static TweenBase scaleFromTo(Transform transform, Vector3 from, Vector3 to, float duration, TweenEase ease = null)
        {
            // Interpolates each Vector3 component separately; with BackEaseOut the scale briefly
            // grows past the to value.
            return new TweenAction(duration, ease, t => transform.localScale = from + (to - from) * t, null, null);
        }

        public static TweenBase moveRectFromTo(RectTransform transform, Vector2 from, Vector2 to, float duration, TweenEase ease = null)
        {
            return new TweenAction(duration, ease, t => transform.anchoredPosition = from + (to - from) * t, null, null);
        }
    }
}

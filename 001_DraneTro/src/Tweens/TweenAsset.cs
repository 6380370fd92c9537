/*
 * Builds one playable tween from steps set up in a ScriptableObject asset. CreateTween asks the
 * injector for each step's target by name and component type. It makes one property tween per step
 * and puts a delay before it when one is set. All steps run in parallel, so the whole tween ends
 * with the longest delay plus duration.
 */
using System;
using UnityEngine;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Hands a TweenAsset the object it animates; name is the step's target.
    /// </summary>
    public interface ITweenAssetInjector
    {
        /// <summary>
        /// The type argument names the component wanted; the result is a plain Object that
        /// CreateTween casts.
        /// </summary>
        UnityEngine.Object GetInjection<T>(string name);
    }

    /// <summary>
    /// A list of steps played together, each on an object the injector provides.
    /// </summary>
    public class TweenAsset : ScriptableObject
    {
        public enum Property
        {
            Alpha,
            Scale,
            Position
        }

        /// <summary>
        /// Alpha reads x of from and to, Position reads x and y.
        /// </summary>
        [Serializable]
        public class Step
        {
            public string target;
            public Property property;
            public Vector3 from;
            public Vector3 to;
            public float duration;
            public float delay;
            public EasingType easing;
        }

        [SerializeField] private Step[] m_steps = new Step[0];

        public TweenBase CreateTween(ITweenAssetInjector injector)
        {
            var tweens = new TweenBase[m_steps.Length];
            for (var i = 0; i < m_steps.Length; i++)
            {
                var step = m_steps[i];
                var ease = step.easing.GetEase();
                TweenBase tween;
                // Position is the default branch, so any property value other than Alpha or Scale
                // is treated as a RectTransform move.
                switch (step.property)
                {
                    case Property.Alpha:
                        // The injected object is cast directly, so an object of another type
                        // throws InvalidCastException here, while the tween is built rather than
                        // while it plays.
                        var group = (CanvasGroup) injector.GetInjection<CanvasGroup>(step.target);
                        tween = Tween.fromTo(step.from.x, step.to.x, step.duration, ease, v => group.alpha = v);
                        break;
                    case Property.Scale:
                        var transform = (Transform) injector.GetInjection<Transform>(step.target);
                        tween = Tween.scaleFromTo(transform, step.from, step.to, step.duration, ease);
                        break;
                    default:
                        var rectTransform = (RectTransform) injector.GetInjection<RectTransform>(step.target);
                        tween = Tween.moveRectFromTo(rectTransform, new Vector2(step.from.x, step.from.y),
                            new Vector2(step.to.x, step.to.y), step.duration, ease);
                        break;
                }
                // A delay of zero or less plays the step at once, without a sequence wrapper.
                tweens[i] = step.delay > 0 ? Tween.sequence(Tween.delay(step.delay), tween) : tween;
            }
            // With no steps the parallel has nothing to wait for: its OnUpdate returns dt, so it
            // finishes on its first update.
            return Tween.parallel(tweens);
        }
    }
}

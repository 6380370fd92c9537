/*
 * Base for UI views whose Show and Hide play optional tween assets, falling back to plain UIView
 * behaviour when an asset is not set. The view also serves as the tween injector, handing its
 * RectTransform and CanvasGroup to the tweens it creates. m_onShown is raised with true or false
 * at the start of every Show or Hide call, whether or not it animates.
 */
using System;
using DraneTro.Async;
using DraneTro.Tweens;
using UnityEngine;
using UnityEngine.Events;

namespace DraneTro.Arch.View
{
    public abstract class UIAnimatedView<TModel> : UIView<TModel>, ITweenAssetInjector, IAnimatedView
    {
        #region Inspector

        [Header("Animation")]
        [SerializeField] private RectTransform m_rectTransform;

        [SerializeField] private CanvasGroup m_canvasGroup;

        [SerializeField] private TweenAsset m_showAnimation;

        [SerializeField] private TweenAsset m_hideAnimation;

        [SerializeField] private ViewShownEvent m_onShown;

        #endregion

        #region Attributes

        private TweenBase m_tween;

        #endregion

        #region IView

        /// <summary>
        /// Sealed, so subclasses cannot change this event-then-animate sequence.
        /// </summary>
        public sealed override Future Show()
        {
            m_onShown.Invoke(true);

            if (m_showAnimation == null)
            {
                return base.Show();
            }

            var tween = m_showAnimation.CreateTween(this);
            // The object is activated when the tween starts, so it becomes active only as the show
            // animation begins.
            tween.externStart += () => gameObject.SetActive(true);
            // Show and Hide pass the same m_tween field to StartTweenAsFuture.
            return gameObject.StartTweenAsFuture(tween, ref m_tween);
        }

        public sealed override Future Hide()
        {
            m_onShown.Invoke(false);

            if (m_hideAnimation == null)
            {
                return base.Hide();
            }

            var tween = m_hideAnimation.CreateTween(this);
            // The object is deactivated only when the hide tween completes, so it stays visible
            // while the animation runs.
            tween.externComplete += () => gameObject.SetActive(false);
            return gameObject.StartTweenAsFuture(tween, ref m_tween);
        }

        #endregion

        #region UIAnimatedView

        UnityEngine.Object ITweenAssetInjector.GetInjection<T>(string name)
        {
            var type = typeof(T);
            // Requests for either Transform or RectTransform get the serialized RectTransform, and
            // any type other than these or CanvasGroup throws with the injection name.
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                return m_rectTransform;
            }

            if (type == typeof(CanvasGroup))
            {
                return m_canvasGroup;
            }

            throw new UnityException($"Unexpected type {type.Name} for {name}");
        }

        #endregion
    }

    [Serializable]
    public class ViewShownEvent : UnityEvent<bool>
    {
    }
}

/*
 * Animation driver that staggers a view's appearance on its first render: the object stays
 * inactive through a delay of m_firstRenderInterval times its child index, then plays the tween
 * built from m_firstRenderAnimation. Other shows and all hides use the base driver, after any
 * running tween is completed.
 */
using UnityEngine;
using DraneTro.Tweens;
using DraneTro.Async;

namespace DraneTro.Arch.View.AnimationDrivers
{
	public class SequenceAnimationDriver : ViewAnimationDriver, ITweenAssetInjector
	{
		public RectTransform m_rectTransform;
		public CanvasGroup m_canvasGroup;

		public TweenAsset m_firstRenderAnimation;
		[Header("First Render")] public float m_firstRenderInterval = 0.05f;
		
		private TweenBase m_tween = Tween.idle();

		public override Future Show(IView view)
		{
			m_tween.Complete();
			if (ViewContext.FirstRender)
			{
				var childIndex = ViewContext.ChildIndex;
				// For example, 0.05 s with child index 3 delays this item by 0.15 s.
				var delay = m_firstRenderInterval * childIndex;

				gameObject.SetActive(false);
				var self = m_firstRenderAnimation.CreateTween(this);
				self.externStart = () => gameObject.SetActive(true);

				var tween = Tween.sequence(Tween.delay(delay), self);
				return gameObject.StartTweenAsFuture(tween, ref m_tween);
			}
			
			return base.Show(view);
		}

		public override Future Hide(IView view)
		{
			m_tween.Complete();
			return base.Hide(view);
		}

		private void Awake()
		{
			if (m_rectTransform == null)
			{
				m_rectTransform = GetComponent<RectTransform>();
			}

			if (m_canvasGroup == null)
			{
				m_canvasGroup = GetComponent<CanvasGroup>();
			}
		}

		private void OnDisable()
		{
			m_tween.Cancel();
		}

		/// <summary>
		/// Supplies this driver's RectTransform for Transform or RectTransform requests and its
		/// CanvasGroup for CanvasGroup requests; any other type throws.
		/// </summary>
		Object ITweenAssetInjector.GetInjection<T>(string name)
		{
			var type = typeof(T);
			if (type == typeof(RectTransform) || type == typeof(Transform))
			{
				return m_rectTransform;
			}
			else if(type == typeof(CanvasGroup))
			{
				return m_canvasGroup;
			}
			throw new UnityException("Unexpected type " + type.Name + " for " + name);
		}
	}
}

/*
 * Chapter scroll list that can animate its vertical position from top to bottom with a tween it
 * tracks and cancels.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Lists;
using DraneTro.Tweens;
using UnityEngine;

namespace Assets.game.views.levelsMap {
	public sealed class LM_ChaptersListView : ScrollListView {
		public float m_scrollToBottomDuration = 1f;

		private TweenBase m_scrollToBottomTween;

		internal void ScrollToEnd() {
			// Cancelling a running tween first stops two tweens from writing the scroll position
			// at the same time.
			if (m_scrollToBottomTween != null) {
				m_scrollToBottomTween.Cancel();
			}
			// verticalNormalizedPosition 1 is the top and 0 the bottom, so this eases from the top
			// down to the end over m_scrollToBottomDuration.
			m_scrollToBottomTween = 
				Tween.fromTo(
					1,
					0,
					m_scrollToBottomDuration,
					Easings.CircEaseOut,
					v => scroll.verticalNormalizedPosition = v);

			gameObject.StartTween(m_scrollToBottomTween);
		}

		/// <summary>
		/// Stops the scroll tween before the model is replaced, so it no longer drives the list.
		/// </summary>
		protected override void WillModelReset() {
			base.WillModelReset();
			if (m_scrollToBottomTween != null) {
				m_scrollToBottomTween.Cancel();
			}
		}
	}
}

/*
 * Draws one level cell. Render sets the number and time text, chooses the star and background
 * images and toggles a lock icon. The button forwards clicks to the model. On the first render,
 * Show staggers each cell's appearance by its child index.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace Assets.game.views.levelsMap.gridItems {
	public sealed class LM_LevelView : KeyedUIView<ILMLevel> {
		public TMP_Text m_numText;

		public TMP_Text m_timeText;

		public ImageSet[] m_stars;

		public ImageSet m_background;
		
		public GameObject m_lock;

		public Button m_button;

		private TweenBase m_tween;

		protected override void Awake() {
			base.Awake();
			m_button.onClick.AddListener(() => {
				model.OnClick();
			});
		}

		public override Future Show() {
			if (ViewContext.FirstRender) {
				var child = ViewContext.ChildIndex;
				// The index is treated as row child/3 and column child%3, and the delay grows with
				// their sum. For child 7 that is 2+1=3, so the delay is 0.07*3 = 0.21 seconds.
				var time = 0.07f * (child / 3 + child % 3);
				// The cell stays hidden until the delay ends, and the tween's completion action
				// reactivates it.
				gameObject.SetActive(false);
				var t = Tween
					.delay(time, null, () => { gameObject.SetActive(true); });
				return gameObject.StartTweenAsFuture(t, ref m_tween);
			}
			return base.Show();
		}

		protected override void Render() {
			base.Render();
			m_numText.text  = model.num.value;
			m_timeText.text = model.time.value;

			var locked = !model.unlocked.value;
			var stars = model.stars.value; 
			for (var i = 0; i < m_stars.Length; i++) {
				// A locked level shows every star as locked. Otherwise stars up to the count are
				// normal and the rest are disabled. With stars=2 and three slots this gives
				// normal, normal, disabled.
				m_stars[i].SetImage(locked ? "locked" : (i + 1 <= stars ? "normal" : "disabled"));
			}

			m_background.SetImage(locked ? "locked" : "normal");
			m_lock.SetActive(locked);
		}
		
	}
}

/*
 * Rating dialog. Each star button writes its 1-based rank into the model's stars atom. Render
 * lights star images up to that rank, and the rate button is enabled only once a star is set.
 */
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.rateUs {
	public sealed class RateUsView : UIView<RateUsViewModel> {
		public Button m_rateUsButton;
		public Button m_cancelButton;
		public Button[] m_starButtons;
		public ImageSet[] m_starSets;

		protected override void Awake() {
			base.Awake();
			m_rateUsButton.onClick.AddListener(() => model.onRateUsClick.TryInvoke());
			m_cancelButton.onClick.AddListener(() => model.onCancel.TryInvoke());
			for (var i = 0; i < m_starButtons.Length; i++) {
				// A fresh local for each iteration, so each lambda captures its own rank and not
				// the shared loop variable.
				var star = i + 1;
				m_starButtons[i].onClick.AddListener(() => {
					model.stars.value = star;
				});
			}
		}

		protected override void Render() {
			base.Render();

			// A null rating becomes 0, so the index is -1 and no star lights. With stars=3,
			// indices 0 to 2 light.
			var lastStarIndex = model.stars.value.GetValueOrDefault() - 1;

			for (var i = 0; i < m_starSets.Length; i++) {
				m_starSets[i].SetImage(i <= lastStarIndex ? "on" : "off");
			}

			m_rateUsButton.interactable = lastStarIndex != -1;
		}
	}
}

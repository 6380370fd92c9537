/*
 * Loading screen. Each frame Update moves the slider toward the model's progress. Render shows the
 * model's message. DidModelSet resets the slider, the message and the version label for the new
 * model.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.loader {
	public class LoaderView : UIAnimatedView<LoaderViewModel> {
		public Slider     m_progress;

		public TMP_Text   m_message;

		public TMP_Text   m_versionText;
		
		/// <summary>
		/// Speed in slider units per second for MoveTowards. At 200 and 60 frames per second, each
		/// frame moves about 3.3 units.
		/// </summary>
		public float      m_progressSpeed = 200;

		public string     m_versionFormat = "v{0}";

		private void Update() {
			if (model == null) {
				return;
			}
			var newValue = model.progress.value;
			var oldValue = m_progress.value;
			// Если меньше - сразу записываем, иначе плавно устанавливаем новое значение
			var value    = newValue < oldValue ? newValue : Mathf.MoveTowards(m_progress.value, newValue, m_progressSpeed * Time.deltaTime);
			m_progress.value = value;
		}

		protected override void DidModelSet() {
			base.DidModelSet();
			// Starts each new model from an empty slider instead of the previous fill.
			m_progress.value = 0;
			m_message.text   = "LOADING";
			m_versionText.text = string.Format(m_versionFormat, Application.version);
		}

		protected override void Render() {
			base.Render();
			m_message.text = model.message.value;
		}
	}
}

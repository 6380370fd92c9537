/*
 * Pvp match view. Render hands the joystick model to the joystick view and updates the status. It
 * rewrites the time text only when the timer value changes. The buttons call the model's close and
 * control callbacks. The progress slider is set directly by Progress, or on each frame from the
 * m_progress function when that is non-null, and a model reset clears the function.
 */
using Assets.game.views.game;
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.pvpGame {
	public class PvpGameView : UIAnimatedView<IPvpGame> {
		[SerializeField, NotNull]
		private GameJoystickView m_joystickView;
		public IGameJoystickView joystick {
			get { return m_joystickView; }
		}
		
		[Header("Texts")]
		[SerializeField, NotNull]
		private TMP_Text m_timeLeftText;
		
		[SerializeField, NotNull]
		private TMP_Text m_statusText;

		[Header("Buttons")]
		[SerializeField, NotNull]
		private Button m_closeButton;
		
		[SerializeField, NotNull]
		private Button m_controlButton;

		[Header("Sliders")]
		[SerializeField, NotNull]
		private Slider m_progressSlider;

		protected override void Awake() {
			m_closeButton.onClick.AddListener(() => { model.onClose.TryInvoke(); });
			m_controlButton.onClick.AddListener(() => { model.onControl.TryInvoke(); });
		}

		/// <summary>
		/// _previous starts at 0, so a timer of 0 on the first render leaves the time text as it
		/// was authored.
		/// </summary>
		private int _previous;
		
		protected override void WillModelReset() {
			base.WillModelReset();
			m_progress = null;
		}
		
		protected override void Render() {
			base.Render();
			m_joystickView.model = model.joystick;
			var time = model.timer.value;
			if (_previous != time) {
				_previous = time;
				// Splits seconds into minutes and seconds with two digits each, so 125 shows as
				// 02:05.
				m_timeLeftText.text = string.Format("{0:00}:{1:00}", time / 60, time % 60);
			}
			m_statusText.text = model.status.value;
		}
		
		private System.Func<float> m_progress;

		public void Progress(float progress) {
			m_progressSlider.value = progress;
		}

		private void Update() {
			if (m_progress != null) {
				m_progressSlider.value = m_progress();
			}
		}
	}
}

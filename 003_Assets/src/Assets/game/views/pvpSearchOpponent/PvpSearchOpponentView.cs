/*
 * Opponent search view that counts elapsed time. Setting a model resets a counter owned by the
 * view and starts a periodic timer that increments it. A model reset disposes that timer. Render
 * shows the count, and the cancel button calls the model's callback.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.pvpSearchOpponent {
	public class PvpSearchOpponentView : UIAnimatedView<IPvpSearchOpponent> {
		[Header("Texts")]
		[SerializeField, NotNull]
		private TMP_Text m_timerText;
		
		[Header("Buttons")]
		[SerializeField, NotNull]
		private Button m_cancelButton;

		private Timer m_timer;

		/// <summary>
		/// The counter belongs to the view and not the model, so the display restarts from 0 for
		/// every model.
		/// </summary>
		private IMutableAtom<int> m_seconds = Atom.Value(0);
		
		protected override void Awake() {
			m_cancelButton.onClick.AddListener(() => { model.onCancel.TryInvoke(); });
		}

		protected override void DidModelSet() {
			base.DidModelSet();
			m_seconds.value = 0;
			m_timer = Timer.RunPeriodic(1, () => {
				m_seconds.value++;
			});
		}

		protected override void WillModelReset() {
			base.WillModelReset();
			// Stops the increments. This relies on DidModelSet having created the timer before any
			// reset.
			m_timer.Dispose();
		}

		protected override void Render() {
			base.Render();
			m_timerText.text = m_seconds.value.ToString();
		}
	}
}

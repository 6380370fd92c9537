/*
 * Main menu view that wires its play and pvp buttons in Awake to the model's callbacks.
 */
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.mainMenu {
	public sealed class MainMenuView : UIView<IMainMenuModel> {
		[Header("Buttons")]
		public Button m_playButton;

		public Button m_pvpButton;

		protected override void Awake() {
			base.Awake();
			// The lambdas read model when clicked, so they follow whichever model is set at that
			// moment.
			m_playButton.onClick.AddListener(() => { model.onPlay.TryInvoke(); });
			m_pvpButton.onClick.AddListener(() => { model.onPvp.TryInvoke(); });
		}
	}
}

/*
 * Main menu model holding the play and pvp callbacks given to its constructor, read-only from
 * outside.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.mainMenu {
	public class MainMenuModel : IMainMenuModel {
		public Action   onPlay     { get; private set; }

		public Action   onPvp      { get; private set; }

		public MainMenuModel(Action onPlay, Action onPvp) {
			this.onPlay   = onPlay;
			this.onPvp    = onPvp;
		}
	}
}

/*
 * Main menu model: the play and PvP button actions.
 */
using System;

namespace Assets.game.views.mainMenu {
	public interface IMainMenuModel {
		Action onPlay { get; }

		Action onPvp { get; }
	}
}

/*
 * Holds the pause screen's backpack model and button callbacks. All of them are set through public
 * setters after construction.
 */
using DraneTro.Arch.View;
using System;

namespace Assets.game.views.game
{
	public class GamePauseViewModel
	{

		public GamePauseViewModel()
		{

		}

		public ICollectionViewModel backpack{ get; set; }
		public Action onOptions { get; set; }
		public Action onResume { get; set; }
		public Action onExit { get; set; }
		public Action onReplay { get; set; }

	}
}

/*
 * Model for the opponent search screen, holding only the cancel callback given to its constructor.
 */
using System;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.pvpSearchOpponent {
	public interface IPvpSearchOpponent : IViewModel {
		Action               onCancel { get; }
	}

	public class PvpSearchOpponent : IPvpSearchOpponent {
		public Action onCancel { get; private set; }
		
		public PvpSearchOpponent(Action onCancel) {
			this.onCancel = onCancel;
		}
	}
}

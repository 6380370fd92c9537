/*
 * Model of a pvp match result: title, win flag, rating text, a backpack collection model and an OK
 * callback. All are stored from the constructor and are read-only afterwards.
 */
using System;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.pvpGameResult {
	public interface IPvpGameResult : IViewModel {
		IAtom<string> title { get; }

		IAtom<bool> isWin { get; }

		IAtom<string> rating { get; }

		ICollectionViewModel backpack { get; }

		Action onOk { get; }
	}

	public class PvpGameResult : IPvpGameResult {
		public IAtom<string> title { get; private set; }

		public IAtom<bool> isWin { get; private set; }

		public IAtom<string> rating { get; private set; }

		public ICollectionViewModel backpack { get; private set; }

		public Action        onOk    { get; private set; }

		public PvpGameResult(IAtom<string> title, IAtom<bool> isWin, IAtom<string> rating, ICollectionViewModel backpack, Action onOk) {
			this.isWin	    = isWin;
			this.title	    = title;
			this.rating		= rating;
			this.backpack   = backpack;
			this.onOk       = onOk;
		}
	}
}

/*
 * Model for the pvp lock notice: a requirement text atom and a close callback that, unlike the
 * other fields, can be reassigned after construction. OnClose runs that callback through
 * TryInvoke.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.pvpLock {
	public interface IPvpLock : IViewModel {
		IAtom<string> requirement { get; }

		Action onClose { get; set; }

		void OnClose();
	}

	public class PvpLock : IPvpLock {
		public IAtom<string> requirement { get; private set; }

		public Action onClose { get; set; }

		public PvpLock(IAtom<string> requirement, Action onClose) {
			this.requirement = requirement;
			this.onClose = onClose;
		}

		public void OnClose() {
			onClose.TryInvoke();
		}
	}
}

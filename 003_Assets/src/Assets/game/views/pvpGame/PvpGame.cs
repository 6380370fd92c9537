/*
 * Model of a running pvp match: a joystick model, a status text atom, a timer atom that the view
 * formats as minutes and seconds, and close and control callbacks. All are stored from the
 * constructor and are read-only afterwards.
 */
using System;
using Assets.game.views.game;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.pvpGame {
	public interface IPvpGame : IViewModel {
		IGameJoystickViewModel joystick { get; }

		IAtom<string> status { get; }

		IAtom<int> timer { get; }

		Action onClose { get; }

		Action onControl { get; }
	}

	public class PvpGame : IPvpGame {
		public IGameJoystickViewModel joystick { get; private set; }

		public IAtom<string> status { get; private set; }

		public IAtom<int> timer { get; private set; }

		public Action     onClose       { get; private set; }

		public Action     onControl     { get; private set; }

		public PvpGame(IGameJoystickViewModel joystick, IAtom<string> status, IAtom<int> timer, Action onClose, Action onControl) {
			this.joystick = joystick;
			this.status   = status;
			this.timer    = timer;
			this.onClose  = onClose;
			this.onControl= onControl;
		}
	}
}

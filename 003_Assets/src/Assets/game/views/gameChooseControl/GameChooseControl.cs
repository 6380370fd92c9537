/*
 * Holds the joystick and finger choice callbacks, fixed at construction and invoked by
 * GameChooseControlView's buttons.
 */
using DraneTro.Arch.View;
using System;

namespace Assets.game.views.gameChooseControl
{
	public class GameChooseControl : IGameChooseControl
	{
		public GameChooseControl(Action onJoystick, Action onFinger)
		{
			this.onJoystick = onJoystick;
			this.onFinger = onFinger;
		}

		public Action onJoystick { get; private set; }
		public Action onFinger { get; private set; }
	}
}

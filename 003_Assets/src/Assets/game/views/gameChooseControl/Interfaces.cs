/*
 * Control mode choice: one action picks the joystick, the other finger control.
 */
using System;

namespace Assets.game.views.gameChooseControl
{
	public interface IGameChooseControl
	{
		Action onJoystick { get; }
		Action onFinger { get; }
	}
}

/*
 * Joystick screen model, with the same shape as the chest model: an item list and a grab action.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.joystick
{
	public interface IJoystickModel
	{
		ICollectionViewModel items { get; }
		Action onGrab { get; }
	}
}

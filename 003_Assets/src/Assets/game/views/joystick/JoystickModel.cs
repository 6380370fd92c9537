/*
 * Joystick screen model: an item collection and a grab callback, both fixed at construction.
 */
using DraneTro.Arch.View;
using System;

namespace Assets.game.views.joystick
{
	public class JoystickModel : IJoystickModel
	{
		public JoystickModel(ICollectionViewModel items, Action onGrab)
		{
			this.items = items;
			this.onGrab = onGrab;
		}

		public ICollectionViewModel items{ get; private set; }
		public Action onGrab{ get; private set; }
	}
}

/*
 * Holds the single move callback that the joystick view invokes, fixed at construction.
 */
using UnityEngine;
using System;

namespace Assets.game.views.game
{
	public class GameJoystickViewModel : IGameJoystickViewModel
	{
		public GameJoystickViewModel(Action<Vector2> onMove)
		{
			this.onMove = onMove;
		}

		public Action<Vector2> onMove { get; private set; }
	}
}

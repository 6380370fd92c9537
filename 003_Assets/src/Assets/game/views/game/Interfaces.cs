/*
 * Level screen contracts: the view model supplies a chest panel model, a gold counter of the
 * currencies' shared model type, a joystick model, and jump, settings and backpack actions. The
 * chest, query and joystick views are instead driven by calls, and each Show and Hide returns a
 * Future.
 */
using System;
using Assets.game.views.currencies;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.game
{
	public interface IGameViewModel
	{
		IGameChestViewModel chest { get; }
		ICurrencyModel gold { get; }
		IGameJoystickViewModel joystick { get; }
		Action onJump { get; }
		Action onSettingsClick { get; }
		Action onBackpackClick { get; }
	}

	public interface IGameChestViewModel
	{
		IAtom<string> title { get; }
		void OnUnlockClick();
	}

	public interface IGameChestView
	{
		Future Show();
		Future Hide();
	}

	/// <summary>
	/// Show takes the tip id, counted from 1.
	/// </summary>
	public interface IGameQueryView
	{
		Future Show(int idTip);
		Future Hide();
	}

	public interface IGameJoystickViewModel
	{
		Action<Vector2> onMove { get; }
	}

	public interface IGameJoystickView
	{
		void SetVisible(bool visible);
	}
}

/*
 * Chest screen model: a collection of items to show and the action taken on grab.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.chest
{
	public interface IChestModel
	{
		ICollectionViewModel items { get; }
		Action onGrab { get; }
	}
}

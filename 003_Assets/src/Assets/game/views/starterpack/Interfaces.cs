/*
 * Starter pack model: a bound price text and the buy action.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.starterpack
{
	public interface IStarterpackViewModel
	{
		IAtom<string> price { get; }
		Action onBuy { get; }
	}
}

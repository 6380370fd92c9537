/*
 * Holds the price atom and buy action given to the constructor; the action cannot be replaced
 * afterwards.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.starterpack
{
	public class StarterpackViewModel : IStarterpackViewModel
	{
		public StarterpackViewModel(IAtom<string> price, Action onBuy)
		{
			this.price = price;
			this.onBuy = onBuy;
		}

		public IAtom<string> price { get; set; }
		public Action onBuy { get; private set; }
	}
}

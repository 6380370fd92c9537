/*
 * Data for one roller cell: the view picks its layout from type and reads the other atoms for that
 * layout.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.roulette
{
	public class RouletteRollerItemModel : IRouletteRollerItemModel
	{
		public IAtom<string> amount { get; set; }
		public IAtom<string> itemRarity { get; set; }
		public IAtom<Sprite> itemSprite { get; set; }
		public IAtom<string> type { get; set; }
	}
}

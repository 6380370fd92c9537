/*
 * Keyed data for one set panel: the key goes to the base ViewModel, and the atoms feed the panel
 * and its item slots.
 */
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.sets
{
	public class SetsPanelViewModel : ViewModel, ISetsPanelViewModel
	{
		public SetsPanelViewModel(Key key) : base(key)
		{
		}

		public IAtom<string> title { get; set; }
		public IAtom<bool> revealed { get; set; }
		public IAtom<string> revealedTitle { get; set; }
		public IAtom<Sprite> preview { get; set; }
		public IAtom<IHasKey[]> items { get; set; }
	}
}

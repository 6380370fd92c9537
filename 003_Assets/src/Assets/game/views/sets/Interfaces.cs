/*
 * Sets screen: a collection of set panels, each with a title, a revealed flag and revealed title,
 * a preview sprite, and its items as keyed entries.
 */
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.sets
{
	public interface ISetsViewModel
	{
		ICollectionViewModel Sets { get; }
	}

	public interface ISetsPanelViewModel : IHasKey
	{
		IAtom<string> title { get; }
		IAtom<bool> revealed { get; }
		IAtom<string> revealedTitle { get; }
		IAtom<Sprite> preview { get; }
		IAtom<IHasKey[]> items { get; }
	}
}

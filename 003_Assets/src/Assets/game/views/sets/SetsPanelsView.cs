/*
 * A distinct scroll list type, referenced by SetsView, with no added behaviour.
 */
using DraneTro.Arch.View.Lists;

namespace Assets.game.views.sets
{
	public sealed class SetsPanelsView : ScrollListView
	{
	}
}

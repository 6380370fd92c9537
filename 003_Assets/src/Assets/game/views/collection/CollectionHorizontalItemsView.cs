/*
 * A ScrollListView subclass used for collection item lists; it adds nothing.
 */
using DraneTro.Arch.View.Lists;

namespace Assets.game.views.collection
{
	public class CollectionHorizontalItemsView : ScrollListView {

	}
}

/*
 * Declares a GridView subclass with no members of its own, used as the store view's grid
 * component.
 */
using DraneTro.Arch.View.Grids;

namespace Assets.game.views.store
{
    public class StoreGridView : GridView
    {
    }
}

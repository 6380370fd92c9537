/*
 * Store screen model: one collection that fills the grid.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.store
{
    public interface IStoreModel
    {
        ICollectionViewModel grid { get; }
    }
}

/*
 * Selection state of an entry: unavailable, available, or chosen.
 */
namespace Assets.game.views
{
    public enum SelectType
    {
        Unselectable,
        CanSelect,
        Selected
    }
}

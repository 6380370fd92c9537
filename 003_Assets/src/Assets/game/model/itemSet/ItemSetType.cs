/*
 * Kind of item that a set entry refers to, read by name.
 */
namespace Assets.game.model.itemSet
{
    public enum ItemSetType
    {
        KNIFE,
        BOX,
        CHAR
    }
}

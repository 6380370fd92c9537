/*
 * One set member: its item kind and the item key within that kind.
 */
namespace Assets.game.model.itemSet
{
    public class ItemSetTypeDef
    {
        public ItemSetType type;
        public string key;
    }
}

/*
 * Rarity tier of an item, parsed from config by its name.
 */
namespace Assets.game.model.item
{
    public enum ItemRarity
    {
        Common,
        Rare,
        Epic
    }
}

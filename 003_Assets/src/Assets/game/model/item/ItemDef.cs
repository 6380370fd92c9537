using Assets.game.model.shared.price;

namespace Assets.game.model.item
{
    /// <summary>
    /// A knife, character or box from the config lists "knives", "characters" and "boxes".
    /// </summary>
    public class ItemDef
    {
        public string key;
        public ItemRarity rarity;
        public string icon;
        public PriceDef price = new PriceDef();
        public bool visibleInCollection;
        public bool droppableFromChest;
        public bool droppableFromGoldenChest;
    }
}

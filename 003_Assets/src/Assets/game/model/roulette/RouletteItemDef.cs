namespace Assets.game.model.roulette
{
    /// <summary>
    /// One roulette slot: type is an award type key, rarity a rarity key for items. amountType
    /// "single" gives amount as is; "fee_percent" gives amount times the gold spin fee.
    /// probability is the slot's weight within its category.
    /// </summary>
    public class RouletteItemDef
    {
        public string type;
        public string rarity;
        public string amountType;
        public float amount;
        public float probability = 1F;
    }
}

namespace Assets.game.model.shared.price
{
    /// <summary>
    /// Config form: {"type": "gold", "amount": 300}; for Ads the amount is the number of views,
    /// for Real the product is the item's key. No price is type None.
    /// </summary>
    public class PriceDef
    {
        public PriceType type;
        public int amount;

        public static PriceDef NewReal()
        {
            return new PriceDef { type = PriceType.Real };
        }
    }
}

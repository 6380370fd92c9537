/*
 * Currency of a price; a new PriceDef defaults to None, the first value.
 */
namespace Assets.game.model.shared.price
{
    public enum PriceType
    {
        None,
        Real,
        Ads,
        Gold,
        Ticket
    }
}

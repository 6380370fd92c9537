/*
 * A placement's gates, kept in their config order as AdsActionDef entries.
 */
namespace Assets.game.model.ads
{
    public class AdsItemDef
    {
        public AdsActionDef[] actions;
    }
}

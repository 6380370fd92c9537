/*
 * Each field reads the config key of exactly the same name through JsonDefs, so renaming a field
 * changes which key is read.
 */
using System.Text.Json.Nodes;

namespace Assets.game.model.ads
{
    /// <summary>
    /// Gates of every ad placement, from the "ads" config section.
    /// </summary>
    public class AdsDef
    {
        public AdsItemDef gameRewarded;
        public AdsItemDef gameReliveRewarded;
        public AdsItemDef gameCleaningRewarded;
        public AdsItemDef rouletteRewarded;
        public AdsItemDef gameInterstitial;
        public AdsItemDef banner;
        public AdsItemDef collectionRewarded;
        public AdsItemDef dailybonusRewarded;
        public AdsItemDef cacheInterstitial;

        /// <summary>
        /// A placement missing from the node is left null rather than given an empty gate list.
        /// </summary>
        public static AdsDef FromJson(JsonNode node)
        {
            return JsonDefs.Read<AdsDef>(node);
        }
    }
}

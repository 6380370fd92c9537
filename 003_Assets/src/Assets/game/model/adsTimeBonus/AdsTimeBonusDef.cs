using System.Text.Json.Nodes;

namespace Assets.game.model.adsTimeBonus
{
    /// <summary>
    /// The first award applies until one bonus is taken, the default award after that.
    /// </summary>
    public class AdsTimeBonusDef
    {
        public AdsTimeBonusAwardDef firstAward;
        public AdsTimeBonusAwardDef defaultAward;

        public static AdsTimeBonusDef FromJson(JsonNode node)
        {
            return JsonDefs.Read<AdsTimeBonusDef>(node);
        }
    }
}

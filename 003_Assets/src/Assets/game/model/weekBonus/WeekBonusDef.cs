using Assets.game.model.shared.award;
using System.Text.Json.Nodes;

namespace Assets.game.model.weekBonus
{
    /// <summary>
    /// One award per day of the cycle; a claimed day opens the next intervalMinutes later.
    /// </summary>
    public class WeekBonusDef
    {
        public double intervalMinutes;
        public AwardDef[] days;

        public static WeekBonusDef FromJson(JsonNode node)
        {
            return JsonDefs.Read<WeekBonusDef>(node);
        }
    }
}

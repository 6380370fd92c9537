using System.Text.Json.Nodes;

namespace Assets.game.model.starterpack
{
    /// <summary>
    /// Packs in offer order; each offer lasts durationMinutes.
    /// </summary>
    public class StarterpackDef
    {
        public double durationMinutes;
        public StarterpackItemDef[] items;

        public static StarterpackDef FromJson(JsonNode node)
        {
            return JsonDefs.Read<StarterpackDef>(node);
        }
    }
}

using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Assets.game.model.roulette
{
    /// <summary>
    /// A roulette config section: {"key": ..., "categories": {"name": {category}, ...}}. key
    /// tells the saved state of one roulette from another's.
    /// </summary>
    public class RouletteDef
    {
        public readonly string key;
        public readonly Dictionary<string, RouletteCategoryDef> categories;

        public RouletteDef(JsonNode node)
        {
            key = (string)node["key"];
            categories = JsonDefs.Read<Dictionary<string, RouletteCategoryDef>>(node["categories"]);
        }
    }
}

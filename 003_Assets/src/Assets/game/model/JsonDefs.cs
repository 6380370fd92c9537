using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace Assets.game.model
{
    /// <summary>
    /// Reads a def from its config node: public fields by name, enums by their names in any case.
    /// </summary>
    public static class JsonDefs
    {
        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() }
        };

        public static T Read<T>(JsonNode node)
        {
            return node.Deserialize<T>(s_options);
        }
    }
}

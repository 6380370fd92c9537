using System.Text.Json.Nodes;

namespace DraneTro.Config
{
    public interface IConfig
    {
        string build { get; }
        string version { get; }

        /// <summary>
        /// The top-level node of the key, or null if the config has none.
        /// </summary>
        JsonNode GetRawNode(string key);
    }
}

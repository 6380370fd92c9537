using System.Text.Json.Nodes;
using UnityEngine;

namespace DraneTro.Config
{
    /// <summary>
    /// The config shipped as the "config" text asset: one JSON object whose top-level keys are the
    /// sections, plus the strings "build" and "version".
    /// </summary>
    public class JsonConfig : IConfig
    {
        private const string PATH = "config";

        private readonly JsonObject m_root;

        public JsonConfig()
        {
            m_root = JsonNode.Parse(Resources.Load<TextAsset>(PATH).text).AsObject();
        }

        public string build
        {
            get { return (string)m_root["build"]; }
        }

        public string version
        {
            get { return (string)m_root["version"]; }
        }

        public JsonNode GetRawNode(string key)
        {
            return m_root[key];
        }
    }
}

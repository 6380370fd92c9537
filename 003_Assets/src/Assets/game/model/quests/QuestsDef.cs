using System.Text.Json.Nodes;

namespace Assets.game.model.quests
{
    /// <summary>
    /// Quests in order, with the gold paid for completing one and the gold a skip costs.
    /// </summary>
    public class QuestsDef
    {
        public int completeGold;
        public int skipGold;
        public QuestDef[] items;

        public static QuestsDef FromJson(JsonNode node)
        {
            return JsonDefs.Read<QuestsDef>(node);
        }
    }
}

using Assets.game.model.shared.award;

namespace Assets.game.model.quests
{
    /// <summary>
    /// Goal: hold value of type ("knives", "characters", "boxes" or "sets"); localization is the
    /// description's key.
    /// </summary>
    public class QuestDef
    {
        public string localization;
        public string type;
        public int value;
        public AwardDef[] extraAwards = new AwardDef[0];
    }
}

using Assets.game.model.shared.award;

namespace Assets.game.model.itemSet
{
    /// <summary>
    /// A set of items whose reward can be grabbed once all of them are owned. name is a
    /// localization key, preview a sprite path.
    /// </summary>
    public class ItemSetDef
    {
        public string key;
        public string name;
        public string preview;
        public ItemSetTypeDef[] items;
        public AwardDef reward;
    }
}

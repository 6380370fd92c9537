using Assets.game.model.shared.award;

namespace Assets.game.model.starterpack
{
    /// <summary>
    /// key is the store product id.
    /// </summary>
    public class StarterpackItemDef
    {
        public string key;
        public AwardDef[] awards;
    }
}

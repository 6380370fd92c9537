namespace Assets.game.model.roulette
{
    /// <summary>
    /// A group of slots of one type; probability is its weight among the roulette's categories.
    /// </summary>
    public class RouletteCategoryDef
    {
        public string type;
        public float probability = 1F;
        public RouletteItemDef[] items;
    }
}

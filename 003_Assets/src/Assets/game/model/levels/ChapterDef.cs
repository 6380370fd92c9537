using Assets.game.model.shared.price;

namespace Assets.game.model.levels
{
    /// <summary>
    /// A chapter of levels. The next chapter opens once every level here and before is done and
    /// starsToNext stars are collected, or by paying that chapter's price. audio is a music
    /// player name or null.
    /// </summary>
    public class ChapterDef
    {
        public string key;
        public string name;
        public string audio;
        public int starsToNext;
        public PriceDef price = new PriceDef();
        public LevelDef[] levels;
    }
}

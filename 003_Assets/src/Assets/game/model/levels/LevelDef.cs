using System;
using System.Linq;

namespace Assets.game.model.levels
{
    /// <summary>
    /// A level: its engine scene, the times (seconds) under which it gives three or two stars,
    /// and the gold each star gives the first time it is reached.
    /// </summary>
    [Serializable]
    public class LevelDef
    {
        public string key;
        public string scene;
        public int timeForThreeStars;
        public int timeForTwoStars;
        public int[] starsRewards;

        /// <summary>
        /// Gold for reaching star (1 to 3).
        /// </summary>
        public int GetAwardForStars(int star)
        {
            return starsRewards[star - 1];
        }

        /// <summary>
        /// Gold for all three stars.
        /// </summary>
        public int reward
        {
            get { return starsRewards.Sum(); }
        }
    }
}

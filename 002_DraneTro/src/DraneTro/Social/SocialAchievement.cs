/*
 * Abstract base for one achievement's state; every property is read-only from outside and can be
 * set only by subclasses.
 */
namespace DraneTro.Social
{
    public abstract class SocialAchievement
    {
        protected SocialAchievement()
        {
        }

        public string id { get; protected set; }

        public bool isRevealed { get; protected set; }

        public bool isUnlocked { get; protected set; }

        public bool isIncremental { get; protected set; }

        /// <summary>
        /// Nothing here checks this against totalSteps; subclasses set both.
        /// </summary>
        public int currentSteps { get; protected set; }

        public int totalSteps { get; protected set; }
    }
}

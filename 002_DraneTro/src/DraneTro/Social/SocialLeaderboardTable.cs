/*
 * Holds the entries of one leaderboard table as an array set once at construction.
 */
namespace DraneTro.Social
{
    public class SocialLeaderboardTable
    {
        public SocialLeaderboardTable(SocialLeaderboardTableItem[] items)
        {
            this.items = items;
        }

        public SocialLeaderboardTableItem[] items { get; private set; }
    }
}

/*
 * One leaderboard entry holding a user's score, date and rank, all set once through the
 * constructor and read-only from outside.
 */
using System;

namespace DraneTro.Social
{
    public class SocialLeaderboardTableItem
    {
        public SocialLeaderboardTableItem(string userID, long score, DateTime date, int rank)
        {
            this.userID = userID;
            this.score = score;
            this.date = date;
            this.rank = rank;
        }

        public string userID { get; private set; }

        public long score { get; private set; }

        public DateTime date { get; private set; }

        /// <summary>
        /// Rank is stored as given; nothing here derives it from the score.
        /// </summary>
        public int rank { get; private set; }
    }
}

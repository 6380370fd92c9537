/// <summary>
/// Config section keys and service names shared by the game code.
/// </summary>
public static class Defines
{
    public static class Config
    {
        public const string Ads = "ads";
        public const string AdsTimeBonus = "ads_time_bonus";
        public const string WeekBonus = "week_bonus";
        public const string Quests = "quests";
        public const string Starterpack = "starterpack";
        public const string Chest = "chest";
        public const string ChestGolden = "chest_golden";
    }

    public static class Interactors
    {
        public static class Chest
        {
            public const string Wooden = "chest_wooden";
            public const string Golden = "chest_golden";
        }
    }
}

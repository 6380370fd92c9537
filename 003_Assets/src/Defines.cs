/// <summary>
/// Config section keys, service names, prefab paths and sound ids shared by the game code.
/// </summary>
public static class Defines
{
    /// <summary>
    /// Each section key here has its own text, but ChestGolden shares its text with
    /// Interactors.Chest.Golden.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// The ads section key; AdsTimeBonus is a separate key of its own.
        /// </summary>
        public const string Ads = "ads";
        public const string AdsTimeBonus = "ads_time_bonus";
        public const string WeekBonus = "week_bonus";
        public const string Quests = "quests";
        public const string Starterpack = "starterpack";
        public const string Chest = "chest";
        public const string ChestGolden = "chest_golden";
    }

    /// <summary>
    /// Chest's constants share their names with Chest.Kind's two values, Wooden and Golden.
    /// </summary>
    public static class Interactors
    {
        public static class Chest
        {
            public const string Wooden = "chest_wooden";
            /// <summary>
            /// Same text as Config.ChestGolden; they are separate constants, so changing one leaves
            /// the other as it is.
            /// </summary>
            public const string Golden = "chest_golden";
        }
    }

    /// <summary>
    /// Resources paths of the views' prefabs.
    /// </summary>
    public static class UI
    {
        /// <summary>
        /// Every path here is prefabs/ui/ followed by the constant's own name, with no file
        /// extension, since Resources.Load takes paths relative to a Resources folder. Being const,
        /// each value is compiled into the code that uses it, so a rename means editing it here and
        /// rebuilding.
        /// </summary>
        public const string AlertBox = "prefabs/ui/AlertBox";
        public const string AlertInputBox = "prefabs/ui/AlertInputBox";
        public const string Authors = "prefabs/ui/Authors";
        public const string Chest = "prefabs/ui/Chest";
        public const string Collection = "prefabs/ui/Collection";
        public const string CollectionCurrency = "prefabs/ui/CollectionCurrency";
        public const string CollectionItem = "prefabs/ui/CollectionItem";
        public const string CollectionReward = "prefabs/ui/CollectionReward";
        public const string Footer = "prefabs/ui/Footer";
        public const string Game = "prefabs/ui/Game";
        public const string GameChooseControl = "prefabs/ui/GameChooseControl";
        public const string GameLose = "prefabs/ui/GameLose";
        public const string GamePause = "prefabs/ui/GamePause";
        public const string GameResult = "prefabs/ui/GameResult";
        public const string Header = "prefabs/ui/Header";
        public const string LevelInfo = "prefabs/ui/LevelInfo";
        public const string LevelsMap = "prefabs/ui/LevelsMap";
        public const string LevelsMap_ComingSoonChapter = "prefabs/ui/LevelsMap_ComingSoonChapter";
        public const string LevelsMap_Level = "prefabs/ui/LevelsMap_Level";
        public const string LevelsMap_LockedChapter = "prefabs/ui/LevelsMap_LockedChapter";
        public const string LevelsMap_RevealedChapter = "prefabs/ui/LevelsMap_RevealedChapter";
        public const string Loader = "prefabs/ui/Loader";
        public const string MainMenu = "prefabs/ui/MainMenu";
        public const string MainScrollView = "prefabs/ui/MainScrollView";
        public const string Preloader = "prefabs/ui/Preloader";
        public const string PvpChooseMode = "prefabs/ui/PvpChooseMode";
        public const string PvpGame = "prefabs/ui/PvpGame";
        public const string PvpGameResult = "prefabs/ui/PvpGameResult";
        public const string PvpLock = "prefabs/ui/PvpLock";
        public const string QuestCompleted = "prefabs/ui/QuestCompleted";
        public const string QuestGrab = "prefabs/ui/QuestGrab";
        public const string QuestNext = "prefabs/ui/QuestNext";
        public const string RateUs = "prefabs/ui/RateUs";
        public const string Roulette = "prefabs/ui/Roulette";
        public const string Sets = "prefabs/ui/Sets";
        public const string SetsPanel = "prefabs/ui/SetsPanel";
        public const string Settings = "prefabs/ui/Settings";
        public const string Starterpack = "prefabs/ui/Starterpack";
        public const string Store = "prefabs/ui/Store";
        public const string StoreGrab = "prefabs/ui/StoreGrab";
        public const string WeekBonus = "prefabs/ui/WeekBonus";
    }

    /// <summary>
    /// Sound ids; the part before '/' is the group muted by AudioTags.
    /// </summary>
    public static class Audio
    {
        /// <summary>
        /// Its effects prefix equals AudioTags.EFFECTS, so muting that tag covers this sound.
        /// </summary>
        public const string CURRENCY = "effects/currency";
        /// <summary>
        /// Its prefix equals AudioTags.MUSIC, so this sound falls in the music group, not the
        /// effects group.
        /// </summary>
        public const string STORE_GRAB = "music/store_grab";
    }

    /// <summary>
    /// Each tag must equal the text before the slash in the Audio ids it covers; renaming a tag
    /// without renaming those ids breaks the match.
    /// </summary>
    public static class AudioTags
    {
        public const string EFFECTS = "effects";
        public const string MUSIC = "music";
    }

    public static class ServiceNames
    {
        public const string LocalStorage = "local_storage";
    }
}

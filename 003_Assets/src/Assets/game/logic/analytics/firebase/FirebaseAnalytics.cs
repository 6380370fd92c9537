/*
 * Implements IAnalytics directly rather than through BaseAnalytics, sending events to Firebase
 * Analytics through its static LogEvent. Only purchases, rate-us responses and rewarded ads are
 * logged. Every other method is empty, so those events never reach Firebase from this sink.
 */
namespace Assets.game.logic.analytics.firebase {
	using Assets.game.model.item;
    using Firebase.Analytics;

	public class FirebaseAnalytics : IAnalytics {
	    private const string EVENT_WATCHINTERSTITIAL = "watch_interstitial";
	    private const string EVENT_WATCHREWARDED = "watch_rewarded";
	    private const string EVENT_PURCHASE = "purchase";
	    private const string EVENT_VIRTUALPURCHASE = "virtual_purchase";
	    private const string EVENT_TUTORIAL = "tutorial";
	    private const string EVENT_RATEUS = "rateus";
	    private const string EVENT_RATEUSCANCEL = "rateus_cancel";

	    private const string PROP_PLACE = "place";
	    private const string PROP_ITEM = "item";
	    private const string PROP_RARITY = "rarity";
	    private const string PROP_RATE = "rate";

	    public void BuyChapter(string chapter) {}

	    public void BuyItem(string item, ItemRarity rarity) {}

	    public void GameTrigger(string name, string step) {}

	    public void GameTutorialCompleted() {}

	    public void GameTutorialStarted() {}

	    public void GrabCollectionReward(string item) {}

	    public void GrabDailyBonus() {}

	    public void GrabWeekBonus(int day) {}

		public void LevelCompleted(GameResultBundle result, float time, bool isReplay) {}

	    public void OpenChapter(string chapter) {}

	    public void OpenPvp() {}

	    public void OpenStore() {}

	    /// <summary>
	    /// Logs the rarity key and the item name as two string parameters under the shared purchase
	    /// event name.
	    /// </summary>
	    public void PurchaseItem(string item, ItemRarity rarity) {
		    Firebase.Analytics.FirebaseAnalytics.LogEvent(
				EVENT_PURCHASE,
			    new Parameter(PROP_RARITY, ItemUtils.GetRarityKey(rarity)),
			    new Parameter(PROP_ITEM, item));
	    }

		/// <summary>
		/// Starter pack and ticket purchases use the same event name and a single item parameter,
		/// so in Firebase they differ only by item value.
		/// </summary>
		public void PurchaseStarterpack(string item) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_PURCHASE, new Parameter(PROP_ITEM, item));
		}

		public void PurchaseTicket(string item) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_PURCHASE, new Parameter(PROP_ITEM, item));
		}

		public void RateUsCancelled() {
		    Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_RATEUSCANCEL);
	    }

	    public void RateUsSetRate(int rate) {
		    // The rating is widened to long to use the integer Parameter constructor.
		    Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_RATEUS, new Parameter(PROP_RATE, (long)rate));
	    }

		public void SpinRouletteGold(int gold) {}

	    public void SpinRouletteTicket() {}
	    
		public void StartLevel(string level, int numPerSession, GameControlMode gameControlMode) {}

		public void StartupStep(string step, string substep) {}

	    public void WatchInterstitialAd() {}
		public void WatchIntroInterstitialAd() {}
		/// <summary>
		/// Each rewarded ad maps to a fixed place string, and the level, item and rarity arguments
		/// are not sent.
		/// </summary>
		public void WatchCollectionRewardedAd(string key, ItemRarity rarity) {
		    WatchRewardedAd("collection");
	    }
	    public void WatchDailyBonusRewardedAd() {
		    WatchRewardedAd("daily_bonus");
	    }
	    public void WatchGameCleaningRewardedAd() {
		    WatchRewardedAd("game_cleaning");
	    }
	    public void WatchGameDoubleRewardedAd(string level) {
		    WatchRewardedAd("game_double");
	    }
	    public void WatchGameReliveRewardedAd(string level) {
		    WatchRewardedAd("game_relive");
	    }
	    public void WatchGoldenChestRewardedAd(string level) {
		    WatchRewardedAd("chest_golden");
	    }
		public void WatchRouletteRewardedAd() {
			WatchRewardedAd("roulette");
		}
		public void WatchWoodenChestRewardedAd(string level) {
		    WatchRewardedAd("chest_wooden");
	    }

		/// <summary>
		/// Uses the LogEvent overload that takes one string parameter, logging the watch_rewarded
		/// event with place set to the given value.
		/// </summary>
		void WatchRewardedAd(string place) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent(
				EVENT_WATCHREWARDED,
				PROP_PLACE,
				place);
		}
    }
}

/*
 * Forwards each IAnalytics call, with the same arguments, to every sink in the list, one after
 * another in list order. There is no error handling, so an exception from one sink stops the call
 * before later sinks receive it. An empty list makes every call a no-op.
 */
namespace Assets.game.logic.analytics {
    using System.Collections.Generic;
	using Assets.game.model.item;

	public class MultiAnalytics : IAnalytics {
	    /// <summary>
	    /// Holds the caller's list reference, so sinks later added to or removed from that list
	    /// change who receives calls.
	    /// </summary>
	    private readonly IList<IAnalytics> _analytics;

	    public MultiAnalytics(IList<IAnalytics> analytics) {
		    // A null list is accepted here, and the first forwarded call then throws.
		    this._analytics = analytics;
	    }

	    public void StartupStep(string step, string substep) {
		    // Sinks are called synchronously, so the call returns only after the last sink has
		    // handled it.
		    foreach (var analytic in _analytics) {
				analytic.StartupStep(step, substep);
		    }
	    }

	    public void BuyChapter(string chapter) {
		    foreach (var analytic in _analytics) {
			    analytic.BuyChapter(chapter);
		    }
	    }

	    public void BuyItem(string item, ItemRarity rarity) {
		    foreach (var analytic in _analytics) {
			    analytic.BuyItem(item, rarity);
		    }
	    }

	    public void GameTrigger(string name, string step) {
		    foreach (var analytic in _analytics) {
			    analytic.GameTrigger(name, step);
		    }
	    }

	    public void GameTutorialCompleted() {
		    foreach (var analytic in _analytics) {
			    analytic.GameTutorialCompleted();
		    }
	    }

	    public void GameTutorialStarted() {
		    foreach (var analytic in _analytics) {
			    analytic.GameTutorialStarted();
		    }
	    }

	    public void GrabCollectionReward(string item) {
		    foreach (var analytic in _analytics) {
			    analytic.GrabCollectionReward(item);
		    }
	    }

	    public void GrabDailyBonus() {
		    foreach (var analytic in _analytics) {
			    analytic.GrabDailyBonus();
		    }
	    }

	    public void GrabWeekBonus(int day) {
		    foreach (var analytic in _analytics) {
			    analytic.GrabWeekBonus(day);
		    }
	    }

	    public void LevelCompleted(GameResultBundle result, float time, bool isReplay) {
		    // Each sink gets the same result instance, so any sink that changes it affects what
		    // later sinks see.
		    foreach (var analytic in _analytics) {
			    analytic.LevelCompleted(result, time, isReplay);
		    }
	    }

	    public void OpenChapter(string chapter) {
		    foreach (var analytic in _analytics) {
			    analytic.OpenChapter(chapter);
		    }
	    }

	    public void OpenPvp() {
		    foreach (var analytic in _analytics) {
			    analytic.OpenPvp();
		    }
	    }

	    public void OpenStore() {
		    foreach (var analytic in _analytics) {
			    analytic.OpenStore();
		    }
	    }

	    public void PurchaseItem(string item, ItemRarity rarity) {
		    foreach (var analytic in _analytics) {
			    analytic.PurchaseItem(item, rarity);
		    }
	    }

	    public void PurchaseStarterpack(string item) {
		    foreach (var analytic in _analytics) {
			    analytic.PurchaseStarterpack(item);
		    }
	    }

	    public void PurchaseTicket(string item) {
		    foreach (var analytic in _analytics) {
			    analytic.PurchaseTicket(item);
		    }
	    }

	    public void RateUsCancelled() {
		    foreach (var analytic in _analytics) {
			    analytic.RateUsCancelled();
		    }
	    }

	    public void RateUsSetRate(int rate) {
		    foreach (var analytic in _analytics) {
			    analytic.RateUsSetRate(rate);
		    }
	    }

	    public void SpinRouletteGold(int gold) {
		    foreach (var analytic in _analytics) {
			    analytic.SpinRouletteGold(gold);
		    }
	    }

	    public void SpinRouletteTicket() {
		    foreach (var analytic in _analytics) {
			    analytic.SpinRouletteTicket();
		    }
	    }

	    public void StartLevel(string level, int numPerSession, GameControlMode gameControlMode) {
	        foreach (var analytic in _analytics) {
		        analytic.StartLevel(level, numPerSession, gameControlMode);
	        }
	    }

	    public void WatchCollectionRewardedAd(string key, ItemRarity rarity) {
		    // The item name arrives as key and is passed on unchanged in the item position.
		    foreach (var analytic in _analytics) {
			    analytic.WatchCollectionRewardedAd(key, rarity);
		    }
	    }

	    public void WatchDailyBonusRewardedAd() {
		    foreach (var analytic in _analytics) {
			    analytic.WatchDailyBonusRewardedAd();
		    }
	    }

	    public void WatchGameCleaningRewardedAd() {
		    foreach (var analytic in _analytics) {
			    analytic.WatchGameCleaningRewardedAd();
		    }
	    }

	    public void WatchGameDoubleRewardedAd(string level) {
		    foreach (var analytic in _analytics) {
			    analytic.WatchGameDoubleRewardedAd(level);
		    }
	    }

	    public void WatchGameReliveRewardedAd(string level) {
		    foreach (var analytic in _analytics) {
			    analytic.WatchGameReliveRewardedAd(level);
		    }
	    }

		public void WatchGoldenChestRewardedAd(string level) {
		    // The level string is passed on as is. Each sink decides whether to keep it, and the
		    // Firebase sink drops it.
		    foreach (var analytic in _analytics) {
			    analytic.WatchGoldenChestRewardedAd(level);
		    }
	    }

	    public void WatchInterstitialAd() {
		    foreach (var analytic in _analytics) {
			    analytic.WatchInterstitialAd();
		    }
	    }

		public void WatchIntroInterstitialAd() {
			foreach (var analytic in _analytics) {
				analytic.WatchIntroInterstitialAd();
			}
		}

		public void WatchRouletteRewardedAd() {
			foreach (var analytic in _analytics) {
				analytic.WatchRouletteRewardedAd();
			}
		}

		public void WatchWoodenChestRewardedAd(string level) {
		    // Ends the fan-out methods. Every IAnalytics method needs a forwarding loop here for
		    // its events to reach the sinks.
		    foreach (var analytic in _analytics) {
			    analytic.WatchWoodenChestRewardedAd(level);
		    }
	    }
	}
}

/*
 * Forwards only rewarded ad watches to AppsFlyer; every other IAnalytics method, interstitial
 * watches included, has an empty body and reports nothing. Each watch method sends the same
 * watchRewardedAd rich event with a place parameter naming the placement. Its own arguments, such
 * as level, key or rarity, are not sent.
 */
using Assets.game.model.item;
using System.Collections.Generic;

namespace Assets.game.logic.analytics.AppsFlyer {
public class AppsFlyerAnalytics : IAnalytics {
	public AppsFlyerAnalytics() {}

	public void BuyChapter(string chapter) {}

	/// <summary>
	/// Called through IAnalytics when the collection buys an item; dropped here like the other
	/// non-ad events.
	/// </summary>
	public void BuyItem(string item, Assets.game.model.item.ItemRarity rarity) {}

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

	public void PurchaseItem(string item, Assets.game.model.item.ItemRarity rarity) {}

	public void PurchaseStarterpack(string item) {}

	public void PurchaseTicket(string item) {}

	public void RateUsCancelled() {}

	public void RateUsSetRate(int rate) {}

	public void SpinRouletteGold(int gold) {}

	public void SpinRouletteTicket() {}

	public void StartLevel(string level, int numPerSession, GameControlMode gameControlMode) {}

	public void StartupStep(string step, string substep) {}

	public void WatchInterstitialAd() {}

	public void WatchIntroInterstitialAd() {}

	/// <summary>
	/// Key and rarity are not sent; only the collection place reaches AppsFlyer.
	/// </summary>
	public void WatchCollectionRewardedAd(string key, Assets.game.model.item.ItemRarity rarity) {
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

	/// <summary>
	/// Wooden and golden chest watches differ only by the place string; the level is not sent.
	/// </summary>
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
	/// All watch methods send through here, so the event name and the place key are set only in
	/// this method.
	/// </summary>
	private void WatchRewardedAd(string place) {
		global::AppsFlyer.trackRichEvent("watchRewardedAd", new Dictionary<string, string>() { { "place", place } });
	}
}
}

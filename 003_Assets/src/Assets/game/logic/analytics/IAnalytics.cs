/*
 * Lists the game events reported to analytics, from rating prompts and level flow to purchases,
 * roulette spins, bonuses and ad watches. Implementations decide what to forward:
 * AppsFlyerAnalytics forwards only the rewarded ad watches, and AdsTimeBonus.Take calls
 * GrabDailyBonus when a bonus is taken.
 */
using Assets.game.model.item;

namespace Assets.game.logic.analytics {
public interface IAnalytics {
	void RateUsSetRate(int rate);
	void RateUsCancelled();

	void OpenStore();
	void OpenPvp();
	void GameTutorialStarted();
	void GameTutorialCompleted();
	void StartLevel(string level, int numPerSession, GameControlMode gameControlMode);
	void LevelCompleted(GameResultBundle result, float time, bool isReplay);

	void BuyItem(string item, ItemRarity rarity);
	void PurchaseItem(string item, ItemRarity rarity);
	void PurchaseStarterpack(string item);
	void PurchaseTicket(string item);
	void GrabCollectionReward(string item);

	void SpinRouletteGold(int gold);
	void SpinRouletteTicket();

	void OpenChapter(string chapter);
	void BuyChapter(string chapter);

	void GrabWeekBonus(int day);
	void GrabDailyBonus();

	/// <summary>
	/// Each rewarded placement has its own method; AppsFlyerAnalytics maps them to place names such
	/// as collection, game_relive and game_double.
	/// </summary>
	void WatchCollectionRewardedAd(string key, ItemRarity rarity);
	void WatchGameReliveRewardedAd(string level);
	void WatchGameDoubleRewardedAd(string level);
	void WatchDailyBonusRewardedAd();
	void WatchGameCleaningRewardedAd();
	void WatchWoodenChestRewardedAd(string level);
	void WatchGoldenChestRewardedAd(string level);
	void WatchRouletteRewardedAd();

	void WatchIntroInterstitialAd();
	void WatchInterstitialAd();

	void GameTrigger(string name, string step);

	void StartupStep(string step, string substep);
}
}

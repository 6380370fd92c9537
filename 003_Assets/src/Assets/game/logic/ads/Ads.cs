/*
 * Gates the game's ad placements through an AdsEngine built from an AdsDef. The constructor
 * registers live numeric variables (sessions, defeats, roulette gold fee, purchases) and one list
 * of conditions for each placement key. An Is...Ready property needs both a loaded ad in the ads
 * service and passing conditions for its placement. A Show method rechecks that, marks the
 * conditions used, and then asks the service to show the ad. Services are resolved through Locator
 * in field initializers, which run before the constructor body, so they must be registered before
 * an Ads is created.
 */
using Assets.game.logic.account;
using Assets.game.logic.ads.actions;
using Assets.game.logic.stats;
using Assets.game.model.ads;
using DraneTro.Ads;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Purchasing;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.ads {
public class Ads {
	private static readonly ILog m_log = LogManager.GetLogger(typeof(Ads));
	/// <summary>
	/// Defeats counted by OnGameDefeat in this instance only; it is not stored, so the game_losses
	/// variable starts at 0 with each new Ads.
	/// </summary>
	private int m_gameLosses = 0;
	private readonly IAdsService m_adsService = Locator.Resolve<IAdsService>();
	private readonly IAccount m_account = Locator.Resolve<IAccount>();
	private readonly IStore m_store = Locator.Resolve<IStore>();
	private readonly Stats m_stats = Locator.Resolve<Stats>();
	private readonly AdsEngine m_engine = new AdsEngine();

	public Ads(AdsDef def) {
		// Sessions

		m_engine.RegisterVariable("sessions_count", () => {
			return m_stats.sessionsCount;
		});

		m_engine.RegisterVariable("sessions_length_minutes", () => {
			return (int) m_stats.totalSessionsTimeSpan.TotalMinutes;
		});

		m_engine.RegisterVariable("current_session_seconds", () => {
			return (int) m_stats.currentSessionTimeSpan.TotalSeconds;
		});

		// Game

		m_engine.RegisterVariable("game_losses", () => {
			return m_gameLosses;
		});

		// Roulette

		m_engine.RegisterVariable("roulette_gold_fee", () => {
			return m_account.spinGoldFee.value;
		});

		// Store

		m_engine.RegisterVariable("bought_items", () => {
			return m_store.purchasesCount;
		});

		// Actions

		m_engine.RegisterActions(ACTIONS.REWARDED.GAME, def.gameRewarded);
		m_engine.RegisterActions(ACTIONS.REWARDED.GAME_RELIVE, def.gameReliveRewarded);
		m_engine.RegisterActions(ACTIONS.REWARDED.GAME_CLEANING, def.gameCleaningRewarded);
		m_engine.RegisterActions(ACTIONS.REWARDED.ROULETTE, def.rouletteRewarded);
		m_engine.RegisterActions(ACTIONS.INTERSTITIAL.GAME, def.gameInterstitial);
		m_engine.RegisterActions(ACTIONS.BANNER, def.banner);
		m_engine.RegisterActions(ACTIONS.REWARDED.COLLECTION, def.collectionRewarded);
		m_engine.RegisterActions(ACTIONS.REWARDED.DAILYBONUS, def.dailybonusRewarded);
		m_engine.RegisterActions(ACTIONS.__CACHE__.INTERSTITIAL, def.cacheInterstitial);
	}

	public bool IsGameRewardedReady {
		get {
			// The && short-circuits, so while no rewarded ad is loaded the conditions are not
			// evaluated and log nothing.
			return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.GAME);
		}
	}

	public bool IsGameReliveRewardedReady {
		get {
			return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.GAME_RELIVE);
		}
	}

	public bool IsGameCleaningRewardedReady {
		get {
			return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.GAME_CLEANING);
		}
	}

	public bool IsRouletteRewardedReady {
		get {
			return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.ROULETTE);
		}
	}

	public bool IsGameInterstitialReady {
		get {
			return m_adsService.isInterstitialAdAvailable && m_engine.CheckActions(ACTIONS.INTERSTITIAL.GAME);
		}
	}

	public bool IsCollectionRewardedReady {
		get {
			return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.COLLECTION);
		}
	}

	public bool IsAdsTimeBonusRewardedReady {
		get {
			return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.DAILYBONUS);
		}
	}

	public bool IsRewardedAdLoading {
		get {
			return m_adsService.isRewardedAdLoading;
		}
	}

	/// <summary>
	/// Keys the ad actions are registered and checked under.
	/// </summary>
	private static class ACTIONS {
		public const string BANNER = "banner";

		public static class INTERSTITIAL {
			public const string GAME = "game_interstitial";
		}

		public static class REWARDED {
			public const string GAME = "game_rewarded";
			public const string GAME_RELIVE = "game_relive_rewarded";
			public const string GAME_CLEANING = "game_cleaning_rewarded";
			public const string ROULETTE = "roulette_rewarded";
			public const string COLLECTION = "collection_rewarded";
			public const string DAILYBONUS = "dailybonus_rewarded";
		}

		/// <summary>
		/// Checked only by OnGameStarted to decide on pre-loading an interstitial; no Show method
		/// uses it.
		/// </summary>
		public static class __CACHE__ {
			public const string INTERSTITIAL = "__cache__interstitial";
		}
	}

	public int GetNextGameRewardedAdsReward() {
		// Ten percent of the current spin gold fee, truncated, with a floor of 20: fee 350 gives
		// 35, while fee 150 gives 15 and so 20.
		return Math.Max(20, (int) (m_account.spinGoldFee.value * 0.1f));
	}

	public void OnGameStarted() {
		// Caches an interstitial when the cache conditions pass, whether or not the game
		// interstitial itself is ready.
		if (m_engine.CheckActions(ACTIONS.__CACHE__.INTERSTITIAL)) {
			m_adsService.CacheInterstitial();
		}
	}

	public void OnGameDefeat() {
		m_gameLosses++;
	}

	public void ForceHideBanner() {
		m_adsService.HideBanner(true);
	}

	public bool isBannerVisible {
		get {
			return !m_account.adsDisabled.value && m_engine.CheckActions(ACTIONS.BANNER);
		}
	}

	/// <summary>
	/// Visibility ignores whether a banner is loaded, so availability is tested here before
	/// showing; only the not-visible branch hides, passing false, while ForceHideBanner passes
	/// true.
	/// </summary>
	public void CheckBanner() {
		if (isBannerVisible) {
			if (m_adsService.isBannerAdAvailable) {
				m_adsService.ShowBanner();
			}
		} else {
			m_adsService.HideBanner(false);
		}
	}

	/// <summary>
	/// Records a view rather than a use: compare actions with afterUse restart reset their offset,
	/// while interval actions ignore views, so their timers keep running.
	/// </summary>
	public void ViewGameRewared() {
		m_engine.ViewActions(ACTIONS.REWARDED.GAME);
	}

	public Future ShowGameInterstitial() {
		// Readiness is rechecked inside the future, so the state at run time decides and a failed
		// check throws InvalidOperationException. Conditions are marked used before the ad is
		// requested, so intervals and restart offsets move on at request time.
		return Future.Run(() => {
			if (!IsGameInterstitialReady) {
				throw new InvalidOperationException("!IsGameInterstitialReady");
			}

			m_log.Debug("ShowGameInterstitialAd");
			m_engine.UseActions(ACTIONS.INTERSTITIAL.GAME);
			return m_adsService.ShowInterstitialAd();
		});
	}

	public Future ShowCollectionRewarded() {
		return Future.Run(() => {
			if (!IsCollectionRewardedReady) {
				throw new InvalidOperationException("!IsCollectionRewardedReady");
			}

			m_log.Debug("ShowCollectionRewarded");
			m_engine.UseActions(ACTIONS.REWARDED.COLLECTION);
			return m_adsService.ShowRewardedAd();
		});
	}

	public Future ShowAdsTimeBonusRewarded() {
		return Future.Run(() => {
			if (!IsAdsTimeBonusRewardedReady) {
				throw new InvalidOperationException("!IsDailyBonusRewarded");
			}

			m_log.Debug("ShowDailyBonusRewarded");
			m_engine.UseActions(ACTIONS.REWARDED.DAILYBONUS);
			return m_adsService.ShowRewardedAd();
		});
	}

	public Future ShowGameRewarded() {
		// Same pattern as ShowGameInterstitial but with a rewarded ad: check, mark conditions
		// used, then request the ad.
		return Future.Run(() => {
			if (!IsGameRewardedReady) {
				throw new InvalidOperationException("!IsGameRewardedReady");
			}

			m_log.Debug("ShowGameRewarded");
			m_engine.UseActions(ACTIONS.REWARDED.GAME);
			return m_adsService.ShowRewardedAd();
		});
	}

	public Future ShowGameReliveRewarded() {
		return Future.Run(() => {
			if (!IsGameReliveRewardedReady) {
				throw new InvalidOperationException("!IsGameReliveRewardedReady");
			}

			m_log.Debug("ShowGameReliveRewarded");
			m_engine.UseActions(ACTIONS.REWARDED.GAME_RELIVE);
			return m_adsService.ShowRewardedAd();
		});
	}

	public Future ShowGameCleaningRewarded() {
		return Future.Run(() => {
			if (!IsGameCleaningRewardedReady) {
				throw new InvalidOperationException("!IsGameCleaningRewardedReady");
			}

			m_log.Debug("ShowGameCleaningRewarded");
			m_engine.UseActions(ACTIONS.REWARDED.GAME_CLEANING);
			return m_adsService.ShowRewardedAd();
		});
	}

	public Future ShowRouletteRewarded() {
		return Future.Run(() => {
			if (!IsRouletteRewardedReady) {
				throw new InvalidOperationException("!IsRouletteRewardedReady");
			}

			m_log.Debug("ShowRouletteRewarded");
			m_engine.UseActions(ACTIONS.REWARDED.ROULETTE);
			return m_adsService.ShowRewardedAd();
		});
	}
}
}

/*
 * Turns each IAnalytics call into a call to one of the abstract Report overloads, with a fixed
 * event name and fixed leading strings. A subclass only decides how a Report reaches its backend.
 * The shape of each event, meaning which overload is used and what goes in each position, is set
 * here.
 */
namespace Assets.game.logic.analytics {
    using Assets.game.model.item;

    public abstract class BaseAnalytics : IAnalytics {
	    protected const string EVENT_STARTUP = "Startup";
	    protected const string EVENT_TUTORIAL = "Tutorial";
	    protected const string EVENT_TRIGGER = "Trigger";
	    protected const string EVENT_WATCHAD = "WatchAd";
	    protected const string EVENT_PURCHASE = "Purchase";
	    protected const string EVENT_BUY = "Buy";
	    protected const string EVENT_SPINROULETTE = "SpinRoulette";
	    protected const string EVENT_GRABROULETTEAWARD = "GrabRouletteAward";
	    protected const string EVENT_GRABSETAWARD = "GrabSetAward";
	    protected const string EVENT_GRABWEEKBONUS = "GrabWeekBonus";
	    protected const string EVENT_GAMEOVER = "GameOver";
	    protected const string EVENT_GRABDAILYBONUS = "GrabDailyBonus";
	    protected const string EVENT_OPENSTORE = "OpenStore";
	    protected const string EVENT_OPENPVP = "OpenPvp";
	    protected const string EVENT_CHANGESPEED = "ChangeSpeed";
	    protected const string EVENT_RATEUS = "RateUs";
	    protected const string EVENT_UNLOCKCHAPTER = "UnlockChapter"; 
		protected const string EVENT_STARTLEVEL = "StartLevel"; 
	    protected const string EVENT_COMPLETELEVEL = "CompleteLevel"; 
	    protected const string EVENT_REPLAYLEVEL = "ReplayLevel"; 

	    /// <summary>
	    /// Each overload is chosen by the number and type of arguments. The string forms carry
	    /// positional values, and the AnalyticArg forms carry named, typed values.
	    /// </summary>
	    protected abstract void Report(string evt);
	    protected abstract void Report(string evt, AnalyticArg arg1, AnalyticArg arg2);
		protected abstract void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3);
	    protected abstract void Report(string evt, string p1, string p2);
	    protected abstract void Report(string evt, string p1, int p2);
	    protected abstract void Report(string evt, string p1, string p2, string p3);
	    protected abstract void Report(string evt, string p1, string p2, int p3);
	    protected abstract void Report(string evt, string p1, string p2, AnalyticArg arg1);
	    protected abstract void Report(string evt, string p1, string p2, string p3, string p4);
	    protected abstract void Report(string evt, string p1, string p2, string p3, int p4);

		/// <summary>
		/// Each helper sets only the value field that matches its type tag: stringValue for String,
		/// intValue for Int.
		/// </summary>
		private AnalyticArg Arg(string name, string value) {
			return new AnalyticArg {
				name = name,
				type = AnalyticArgType.String,
				stringValue = value,
			};
		}
		private AnalyticArg Arg(string name, int value) {
			return new AnalyticArg {
				name = name,
				type = AnalyticArgType.Int,
				intValue = value,
			};
		}

	    public virtual void StartupStep(string step, string substep) {
		    // A null or empty substep picks the two-string overload ("step", step); otherwise the
		    // substep is added as a third string.
		    if (string.IsNullOrEmpty(substep)) {
			    Report(EVENT_STARTUP, "step", step);
		    } else {
			    Report(EVENT_STARTUP, "step", step, substep);
		    }
	    }

		public virtual void GameTrigger(string level, string step) {
			// Unlike most events, the first string here is the level value itself, not a fixed
			// label.
			Report(EVENT_TRIGGER, level, step);
		}

	    public virtual void GameTutorialCompleted() {
		    Report(EVENT_TUTORIAL, "step", "completed");
	    }

	    public virtual void GameTutorialStarted() {
		    Report(EVENT_TUTORIAL, "step", "started");
	    }

	    public virtual void PurchaseStarterpack(string item) {
		    Report(EVENT_PURCHASE, "starterpack", item);
	    }

	    public virtual void BuyItem(string item, ItemRarity rarity) {
		    // Sends four strings: "item", the rarity key from ItemUtils, then the item.
		    Report(EVENT_BUY, "item", ItemUtils.GetRarityKey(rarity), item);
	    }

		public virtual void PurchaseItem(string item, ItemRarity rarity) {
			// Sends five strings, ending with the rarity key and the item, just as BuyItem and
			// WatchCollectionRewardedAd do.
			Report(EVENT_PURCHASE, "knife", "item", ItemUtils.GetRarityKey(rarity), item);
		}

		public virtual void PurchaseTicket(string item) {
			Report(EVENT_PURCHASE, "ticket", item);
		}

		public virtual void WatchRouletteRewardedAd() {
			Report(EVENT_WATCHAD, "rewarded", "roulette");
		}

	    public virtual void WatchInterstitialAd() {
		    Report(EVENT_WATCHAD, "interstitial", "game");
	    }

		public virtual void WatchIntroInterstitialAd() {
			Report(EVENT_WATCHAD, "interstitial", "intro");
		}

	    public virtual void SpinRouletteTicket() {
		    // A ticket spin always reports a count of 1, while a gold spin reports the gold
		    // amount.
		    Report(EVENT_SPINROULETTE, "ticket", 1);
	    }

	    public virtual void SpinRouletteGold(int gold) {
			Report(EVENT_SPINROULETTE, "gold", gold);
	    }

		/// <summary>
		/// This one is not virtual, so subclasses cannot override it.
		/// </summary>
		public void GameOver(int flips) {
			Report(EVENT_GAMEOVER, "flips", flips);
		}

	    public virtual void GrabCollectionReward(string item) {
		    Report(EVENT_GRABSETAWARD, "set", item);
	    }
	    
	    public virtual void GrabDailyBonus() {
		    Report(EVENT_GRABDAILYBONUS);
	    }

	    public virtual void OpenStore() {
		    Report(EVENT_OPENSTORE);
	    }

	    public virtual void OpenPvp() {
		    Report(EVENT_OPENPVP);
	    }

	    public virtual void WatchGoldenChestRewardedAd(string level) {
		    // Uses the mixed overload: two positional strings plus a named string argument
		    // "level". The wooden chest variant follows the same shape.
		    Report(EVENT_WATCHAD, "rewarded", "goldenChest", Arg("level", level));
	    }

	    public virtual void WatchWoodenChestRewardedAd(string level) {
		    Report(EVENT_WATCHAD, "rewarded", "woodenChest", Arg("level", level));
	    }

	    public virtual void WatchGameCleaningRewardedAd() {
		    Report(EVENT_WATCHAD, "rewarded", "gameCleaning");
	    }

	    public virtual void WatchDailyBonusRewardedAd() {
		     Report(EVENT_WATCHAD, "rewarded", "dailybonus");
	    }

	    public virtual void WatchGameDoubleRewardedAd(string level) {
			// Here, unlike the chest ads, the level goes in as a plain third string, not as a
			// named argument.
			Report(EVENT_WATCHAD, "rewarded", "gamedouble", level);
	    }

	    public virtual void WatchGameReliveRewardedAd(string level) {
			Report(EVENT_WATCHAD, "rewarded", "gamerelive", level);
	    }

	    public virtual void WatchCollectionRewardedAd(string item, ItemRarity rarity) {
			Report(EVENT_WATCHAD, "rewarded", "item", ItemUtils.GetRarityKey(rarity), item);
	    }

	    public virtual void GrabWeekBonus(int day) {
		    Report(EVENT_GRABWEEKBONUS, "day", day);
	    }

	    public virtual void RateUsCancelled() {
		    Report(EVENT_RATEUS, "rate", "cancel");
	    }

	    public virtual void RateUsSetRate(int rate) {
		    // Both rate-us events share one event name. A cancel sends the string "cancel", and a
		    // rating sends the int.
		    Report(EVENT_RATEUS, "rate", rate);
	    }

	    public virtual void OpenChapter(string chapter) {
		    Report(EVENT_UNLOCKCHAPTER, "chapter", chapter);
	    }

	    public virtual void BuyChapter(string chapter) {
		    Report(EVENT_BUY, "chapter", chapter);
	    }

		public virtual void StartLevel(string level, int numPerSession, GameControlMode gameControlMode) {
	        // The control mode is sent as the string from its ToString.
	        Report(EVENT_STARTLEVEL, Arg("level", level), Arg("numPerSession", numPerSession), Arg("control", gameControlMode.ToString()));
	    }

	    public virtual void LevelCompleted(GameResultBundle result, float time, bool isReplay) {
			// Dereferences result.levelDef, so a null result or definition throws before any
			// report is made.
			var scene = result.levelDef.scene;
			// The replay flag picks the event name. Both events carry the same "level" and scene
			// pair.
			if (!isReplay) {
				Report(EVENT_COMPLETELEVEL, "level", scene);
			} else { 
				Report(EVENT_REPLAYLEVEL, "level", scene);
			}
	    }
	}
}

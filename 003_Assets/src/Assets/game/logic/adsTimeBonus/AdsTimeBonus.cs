/*
 * Runs a repeating timed gold bonus, with the last take time stored under dbl and a first-bonus
 * flag under dbf. timeLeft counts down from the last take to the interval of the current award:
 * the first award until the first Take, the default award after it. hasBonus is true once timeLeft
 * reaches zero. GrantFirst and SkipTimer make the bonus ready at once by setting the last time to
 * MinValue.
 */
using Assets.game.logic.analytics;
using Assets.game.logic.account;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Storage;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.adsTimeBonus {
public class AdsTimeBonus {
	private readonly Assets.game.model.adsTimeBonus.AdsTimeBonusDef m_def;
	private readonly IStorage m_storage = Locator.Resolve<IStorage>();
	private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
	private readonly IAccount m_account = Locator.Resolve<IAccount>();
	private TimerAtom m_timer;

	private IMutableAtom<bool> m_isFirst;
	private IMutableAtom<DateTime> m_lastTime;

	public AdsTimeBonus(Assets.game.model.adsTimeBonus.AdsTimeBonusDef def) {
		m_def = def;
		m_timer = new TimerAtom(1f);

		m_isFirst = AtomStorage.BoolValue(m_storage, "dbf", true);
		m_lastTime = AtomStorage.DateTimeValue(m_storage, "dbl", new DateTime());

		// First launch starts the wait now rather than granting at once; a stored MinValue from
		// GrantFirst or SkipTimer is kept.
		if (!m_storage.HasKey("dbl")) {
			m_lastTime.value = DateTime.Now;
		}

		hasBonus = Atom.Func<bool>(() => { return timeLeft.value == TimeSpan.Zero; });
		timeLeft = Atom.Func<TimeSpan>(() => {
			m_timer.Get();
			TimeSpan interval = DateTime.Now - m_lastTime.value;
			TimeSpan target = TimeSpan.FromMinutes(GetAward().intervalMinutes);

			if (interval >= target) {
				return TimeSpan.Zero;
			} else {
				return target - interval;
			}
		});
	}

	public IAtom<bool> hasBonus { get; private set; }
	public IAtom<TimeSpan> timeLeft { get; private set; }

	// ##########################################################################

	private Assets.game.model.adsTimeBonus.AdsTimeBonusAwardDef GetAward() {
		return m_isFirst.value ? m_def.firstAward : m_def.defaultAward;
	}

	public void GrantFirst() {
		// Only before the first Take; afterwards GrantFirst does nothing.
		if (!m_isFirst.value) {
			return;
		}

		m_lastTime.value = DateTime.MinValue;
	}

	public void SkipTimer() {
		m_lastTime.value = DateTime.MinValue;
	}

	public Future<AwardDef> Take() {
		return Future.Sync<AwardDef>(() => {
			// The award is read before the flag is cleared, so the first Take pays the first
			// award. Take does not check hasBonus itself.
			var award = GetAward();
			m_lastTime.value = DateTime.Now;

			if (m_isFirst.value) {
				m_isFirst.value = false;
			}

			m_analytics.GrabDailyBonus();

			// Fee 400 and awardRoulettePercent 0.25 give 100, paid unless awardMin is larger; the
			// product is truncated.
			int goldAmount = Math.Max(award.awardMin, (int) (m_account.spinGoldFee.value * award.awardRoulettePercent));
			return AwardDef.NewGoldAward(goldAmount);
		});
	}
}
}

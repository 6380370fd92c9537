using Assets.game.model.shared.award;
using Assets.game.model.weekBonus;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.weekBonus {
/// <summary>
/// Daily login bonus over a cycle of days: a claimed day opens the next one an interval later, and
/// a window missed in full restarts the cycle at day 1.
/// </summary>
public class WeekBonus {
	private readonly WeekBonusDef m_def;
	private readonly IStorage m_storage = Locator.Resolve<IStorage>();
	private readonly TimerAtom m_timer;
	private readonly IMutableAtom<DateTime> m_openTime;

	public WeekBonus(WeekBonusDef def) {
		m_def = def;
		m_timer = new TimerAtom(1f);

		// Day 0 means the cycle has not started; the current day opens at m_openTime.
		currentDay = AtomStorage.IntValue(m_storage, "wb.d", 0);
		m_openTime = AtomStorage.DateTimeValue(m_storage, "wb.t", new DateTime());

		if (currentDay.value > 0 && DateTime.Now >= m_openTime.value + interval) {
			currentDay.value = 1;
			m_openTime.value = DateTime.Now;
		}

		timeToNextBonus = Atom.Func<TimeSpan?>(() => {
			m_timer.Get();
			var left = m_openTime.value - DateTime.Now;

			if (currentDay.value == 0 || left <= TimeSpan.Zero) {
				return null;
			}

			return left;
		});
		canGetNextBonus = Atom.Func(() => currentDay.value > 0 && timeToNextBonus.value == null);
	}

	public IMutableAtom<int> currentDay { get; private set; }
	public IAtom<bool> canGetNextBonus { get; private set; }
	public IAtom<TimeSpan?> timeToNextBonus { get; private set; }

	public int daysCount {
		get { return m_def.days.Length; }
	}

	private TimeSpan interval {
		get { return TimeSpan.FromMinutes(m_def.intervalMinutes); }
	}

	/// <summary>
	/// Days are 1-based.
	/// </summary>
	public AwardDef GetAwardByDay(int day) {
		return m_def.days[day - 1];
	}

	public string GetTypeByDay(int day) {
		return AwardUtils.GetAwardTypeKey(GetAwardByDay(day).type);
	}

	/// <summary>
	/// From day 0 opens day 1 at once; after a claim moves to the next day (day 1 after the last),
	/// open one interval from now.
	/// </summary>
	public void ActivateNextBonus() {
		m_openTime.value = currentDay.value == 0 ? DateTime.Now : DateTime.Now + interval;
		currentDay.value = currentDay.value % daysCount + 1;
	}
}
}

/*
 * A condition that allows countPerInterval uses within any window of value minutes. It keeps the
 * times of recent uses, stored under serializeAs when that is set. It passes once the oldest time
 * is at least value minutes old. A use overwrites that oldest entry, while views change nothing.
 * With nothing stored it starts with one MinValue time, so the first check passes.
 */
using Assets.game.model.ads;
using DraneTro.Logging;
using DraneTro.Storage;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.ads.actions {
internal class IntervalMinutesAction : IAction {
	private static readonly ILog m_log = LogManager.GetLogger("Ads");
	private readonly AdsActionDef m_def;
	private readonly IStorage m_storage = Locator.Resolve<IStorage>();
	private DateTime[] m_times;

	public IntervalMinutesAction(AdsActionDef def) {
		m_def = def;

		if (m_def.serializeAs != null && m_storage.HasKey(m_def.serializeAs)) {
			m_times = AtomStorage.ParseDateTimeArray(m_storage.GetString(m_def.serializeAs, string.Empty));
		} else {
			m_times = new DateTime[] { DateTime.MinValue };
		}

		if (def.value < 0) {
			throw new ArgumentOutOfRangeException("value", def.value + " at " + name);
		}
	}

	public string name {
		get { return m_def.name; }
	}

	public bool IsTrue(string caller) {
		var nextWatch = DateTime.Now;
		var lastWatch = GetMinDefeatAdsWatchTime();
		var totalMinutes = (nextWatch - lastWatch).TotalMinutes;
		
		if (totalMinutes >= m_def.value) {
			return true;
		}

		m_log.DebugFormat("{0} locked by {1}: {2} < {3}", caller, m_def.name, Math.Round(totalMinutes, 2), m_def.value);
		return false;
	}

	public void OnUse() {
		SetDefeatAdsLastWatchTime(DateTime.Now);
	}

	public void OnView() {
		// do not restart timer
	}
	
	private DateTime GetMinDefeatAdsWatchTime() {
		int oldestIndex = GetMinDateIndex(m_times);
		return oldestIndex == -1 ? DateTime.MinValue : m_times[oldestIndex];
	}

	private void SetDefeatAdsLastWatchTime(DateTime dt) {
		// Resized on every use to countPerInterval, padding with MinValue or dropping the last
		// entries; with 0 the array is empty and the write at index -1 throws. Example, 2 per 10
		// minutes: after uses at minutes 0 and 3 it passes again from minute 10, and that use
		// replaces the 0.
		Array.Resize(ref m_times, m_def.countPerInterval);

		int oldestIndex = GetMinDateIndex(m_times);
		m_times[oldestIndex] = dt;

		if (m_def.serializeAs != null) {
			m_log.DebugFormat("Save {0} as {1}", m_def.name, m_def.serializeAs);
			m_storage.SetString(m_def.serializeAs, AtomStorage.Stringify(m_times));
		}
	}

	private static int GetMinDateIndex(DateTime[] arr) {
		int minIndex = -1;

		for (int i = 0; i < arr.Length; i++) {
			if (minIndex == -1 || arr[i] < arr[minIndex]) {
				minIndex = i;
			}
		}

		return minIndex;
	}
}
}

/*
 * Keeps named int counters in storage under "as." plus the key; each is loaded once and cached as
 * an atom defaulting to 0.
 */
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using System.Collections.Generic;
using System;

namespace Assets.game.logic.adsStore {
public class AdsStore {
	private readonly IStorage m_storage = Locator.Resolve<IStorage>();
	private Dictionary<string, IMutableAtom<int>> m_values = new Dictionary<string, IMutableAtom<int>>();

	public AdsStore() {}

	// INT

	public void Add(string key, int valueToAdd) {
		GetAtom(key).value += valueToAdd;
	}

	public int Left(string key, int value) {
		// The amount still needed to reach value, never negative: value 5 with 3 stored gives 2,
		// and with 7 stored gives 0.
		return Math.Max(0, value - GetAtom(key).value);
	}

	private IMutableAtom<int> GetAtom(string key) {
		IMutableAtom<int> atom;

		if (!m_values.TryGetValue(key, out atom)) {
			atom = AtomStorage.IntValue(m_storage, "as." + key, 0);
			m_values.Add(key, atom);
		}

		return atom;
	}
}
}

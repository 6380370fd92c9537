using Assets.game.model.roulette;
using DraneTro.Storage;
using DraneTro.Switchers.Probability;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game.logic.roulette {
/// <summary>
/// A category of slots. goods counts its draws; a slot weighs its configured probability times
/// one plus the draws of the category since that slot last dropped, so a slot that has not dropped
/// for a while grows likelier, and a slot that just dropped is back at its configured weight.
/// </summary>
public class RouletteCategory : IProbabilityItem {
	private readonly RouletteCategoryDef m_def;
	private readonly IStorage m_storage;
	private readonly string m_storageKey;
	private int m_goods;

	public RouletteCategory(Roulette roulette, string key, RouletteCategoryDef def, IStorage storage) {
		m_def = def;
		m_storage = storage;
		m_storageKey = "rl." + roulette.key + "." + key;
		items = def.items.Select(o => new RouletteItem(o)).ToArray();
		Refresh();
	}

	internal RouletteItem[] items { get; private set; }

	public string type => m_def.type;
	public IEnumerable<string> rarities => items.Select(o => o.rarity).Distinct();
	public float probability => m_def.probability;

	public int goods {
		get { return m_goods; }
		set {
			m_goods = value;
			m_storage.SetInt(m_storageKey, value);
		}
	}

	/// <summary>
	/// Marks the slot as dropped at the current draw count and weighs the slots again.
	/// </summary>
	public void RecalculateProbabilties(RouletteItem item) {
		m_storage.SetInt(m_storageKey + "." + Array.IndexOf(items, item), m_goods);
		Refresh();
	}

	internal void Refresh() {
		m_goods = m_storage.GetInt(m_storageKey, 0);
		for (int i = 0; i < items.Length; i++) {
			var lastDrop = m_storage.GetInt(m_storageKey + "." + i, 0);
			items[i].probability = items[i].def.probability * (1 + m_goods - lastDrop);
		}
	}
}
}

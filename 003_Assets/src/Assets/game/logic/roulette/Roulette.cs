using Assets.game.model.roulette;
using DraneTro.Storage;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game.logic.roulette {
/// <summary>
/// A roulette built from its config section: categories of slots, each weighed by its
/// probability. The draw state of each category is kept in the storage under the roulette's key.
/// </summary>
public class Roulette {
	private readonly RouletteCategory[] m_categories;

	public Roulette(RouletteDef def, IStorage storage) {
		key = def.key;
		m_categories = def.categories.Select(o => new RouletteCategory(this, o.Key, o.Value, storage)).ToArray();
	}

	public string key { get; private set; }

	/// <summary>
	/// Sets the amounts of the slots priced in shares of the gold spin fee.
	/// </summary>
	public void UpdateItemsAmounts(int goldFee) {
		foreach (var category in m_categories) {
			foreach (var item in category.items) {
				item.UpdateAmount(goldFee);
			}
		}
	}

	/// <summary>
	/// Reads the draw state back from the storage and weighs the slots again.
	/// </summary>
	public void Refresh() {
		foreach (var category in m_categories) {
			category.Refresh();
		}
	}

	public IEnumerable<RouletteCategory> GetCategories() => m_categories;

	public IEnumerable<RouletteItem> GetItems(RouletteCategory category) => category.items;
}
}

using Assets.game.model;
using Assets.game.model.itemSet;
using DraneTro.Config;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game.logic.itemsSetsRepo {
/// <summary>
/// Item sets from the config list "sets". An unknown key throws KeyNotFoundException.
/// </summary>
public class ItemSetsRepo {
	private readonly ItemSetDef[] m_sets;

	public ItemSetsRepo(IConfig config) {
		m_sets = JsonDefs.Read<ItemSetDef[]>(config.GetRawNode("sets"));
	}

	public int setsCount => m_sets.Length;

	public ItemSetDef[] GetItemsSets() => m_sets;

	public ItemSetDef GetItemSet(string key) {
		var def = m_sets.FirstOrDefault(o => o.key == key);
		if (def == null) {
			throw new KeyNotFoundException("Unknown item set " + key);
		}
		return def;
	}
}
}

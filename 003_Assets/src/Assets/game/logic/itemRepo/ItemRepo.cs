/*
 * Loads the three item lists once, at construction, by running JsonDefs.Read on the config's raw
 * "knives", "characters" and "boxes" nodes. The Get...s methods return those same arrays rather
 * than copies, so a caller that writes into one changes what the repo sees. Lookups by key go
 * through Find, a linear first-match search, and GetItem picks the list from an award's type.
 */
using Assets.game.model;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using DraneTro.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game.logic.itemRepo {
/// <summary>
/// Knives, characters and boxes from the config lists "knives", "characters" and "boxes", in
/// config order. An unknown key throws KeyNotFoundException.
/// </summary>
public class ItemRepo {
	private readonly ItemDef[] m_knives;
	private readonly ItemDef[] m_characters;
	private readonly ItemDef[] m_boxes;

	public ItemRepo(IConfig config) {
		m_knives = JsonDefs.Read<ItemDef[]>(config.GetRawNode("knives"));
		m_characters = JsonDefs.Read<ItemDef[]>(config.GetRawNode("characters"));
		m_boxes = JsonDefs.Read<ItemDef[]>(config.GetRawNode("boxes"));
	}

	public ItemDef[] GetKnives() => m_knives;
	public ItemDef[] GetCharacters() => m_characters;
	public ItemDef[] GetBoxes() => m_boxes;

	public ItemDef GetKnife(string key) => Find(m_knives, key);
	public ItemDef GetCharacter(string key) => Find(m_characters, key);
	public ItemDef GetBox(string key) => Find(m_boxes, key);

	public ItemDef GetItem(AwardDef award) {
		switch (award.type) {
			case AwardType.Knife: return GetKnife(award.awardKey);
			case AwardType.Character: return GetCharacter(award.awardKey);
			case AwardType.Box: return GetBox(award.awardKey);
			// Gold and ticket awards, and any other type, end here.
			default: throw new ArgumentException("Not an item award " + award);
		}
	}

	private static ItemDef Find(ItemDef[] items, string key) {
		var def = items.FirstOrDefault(o => o.key == key);
		if (def == null) {
			throw new KeyNotFoundException("Unknown item " + key);
		}
		return def;
	}
}
}

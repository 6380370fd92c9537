/*
 * Keeps the whole account in an IStorage through four AtomCollection caches keyed by storage key:
 * ints through the storage's safe-int calls, plain strings, comma-joined string lists, and
 * per-level LevelData stored under "acc.level." plus the level key. The constructor seeds starting
 * values from the Resources asset "config/Account" only when the "acc" marker is absent, then
 * writes that marker, so an existing save is not reseeded. The spin fees and the ads flag are
 * derived atoms computed from stored ints rather than stored themselves.
 */
using Assets.game.model.item;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Storage;
using System;
using System.Linq;
using UnityEngine;

namespace Assets.game.logic.account.local {
/// <summary>
/// The account kept in an IStorage: currencies XOR-masked, lists comma-separated, one entry per
/// finished level. A storage without an account gets the LocalAccountSettings starting values.
/// </summary>
public class LocalAccount : IAccount {
	private const string SETTINGS = "config/Account";

	private const string CREATED = "acc";
	private const string GOLD = "acc.gold";
	private const string TICKETS = "acc.tickets";
	private const string GOLD_FEE = "acc.goldFee";
	private const string TICKET_FEE = "acc.ticketFee";
	private const string RATING = "acc.rating";
	private const string NO_ADS = "acc.noAds";
	private const string KNIFE = "acc.knife";
	private const string CHARACTER = "acc.character";
	private const string BOX = "acc.box";
	private const string USER_NAME = "acc.userName";
	private const string KNIVES = "acc.knives";
	private const string CHARACTERS = "acc.characters";
	private const string BOXES = "acc.boxes";
	private const string LEVELS = "acc.levels";
	private const string CHAPTERS = "acc.chapters";
	private const string SETS = "acc.sets";
	/// <summary>
	/// Prefix only; the level key is appended to it, so each level gets its own storage entry.
	/// </summary>
	private const string LEVEL = "acc.level.";

	private readonly IStorage m_storage;
	private readonly LocalAccountSettings m_settings = Resources.Load<LocalAccountSettings>(SETTINGS);
	private readonly AtomCollection<string, int> m_ints;
	private readonly AtomCollection<string, string> m_strings;
	private readonly AtomCollection<string, string[]> m_lists;
	private readonly AtomCollection<string, LevelData> m_levels;

	public LocalAccount(IStorage storage) {
		m_storage = storage;
		m_ints = new AtomCollection<string, int>(k => m_storage.GetSafeInt(k, 0), (k, v) => m_storage.SetSafeInt(k, v));
		m_strings = new AtomCollection<string, string>(k => m_storage.GetString(k, string.Empty), (k, v) => m_storage.SetString(k, v));
		// Split drops empty entries, so a missing or empty value reads as an empty array rather
		// than one empty key; list entries must not contain commas, since they would split apart
		// on the next read.
		m_lists = new AtomCollection<string, string[]>(
			k => m_storage.GetString(k, string.Empty).Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries),
			(k, v) => m_storage.SetString(k, string.Join(",", v)));
		m_levels = new AtomCollection<string, LevelData>(ReadLevelData, WriteLevelData);

		// The marker is written after every seed value, so a fresh storage gets all starting
		// values before it counts as created.
		if (!m_storage.HasKey(CREATED)) {
			m_ints.Get(GOLD).value = m_settings.m_initialGold;
			m_ints.Get(TICKETS).value = m_settings.m_iitialTickets;
			// These are fee indexes, not amounts; Fee looks them up in the settings' fee tables.
			m_ints.Get(GOLD_FEE).value = m_settings.m_initialSpinGoldFeeIndex;
			m_ints.Get(TICKET_FEE).value = m_settings.m_initialSpinTicketFeeIndex;
			m_strings.Get(KNIFE).value = m_settings.m_initialActiveKnife;
			m_strings.Get(CHARACTER).value = m_settings.m_initialActiveCharacter;
			m_strings.Get(BOX).value = m_settings.m_initialActiveBox;
			m_lists.Get(KNIVES).value = m_settings.m_initialKnives;
			m_lists.Get(CHARACTERS).value = m_settings.m_initialCharacters;
			m_lists.Get(BOXES).value = m_settings.m_initialBoxes;
			m_lists.Get(LEVELS).value = m_settings.m_initialLevels;
			m_lists.Get(CHAPTERS).value = m_settings.m_initialChapters;
			m_lists.Get(SETS).value = m_settings.m_initialSets;
			m_storage.SetInt(CREATED, 1);
		}

		// Built after seeding so they read the seeded indexes; the fee comes from the settings
		// table at the stored index rather than being stored as an amount.
		spinGoldFee = Atom.Func(() => Fee(m_settings.m_rouletteGoldFee, m_ints.Get(GOLD_FEE).value));
		spinTicketFee = Atom.Func(() => Fee(m_settings.m_rouletteTicketFee, m_ints.Get(TICKET_FEE).value));
		// Any nonzero stored value counts as disabled; DisableAds writes 1 and EnableAds writes 0.
		adsDisabled = Atom.Func(() => m_ints.Get(NO_ADS).value != 0);
	}

	// CURRENCIES

	public IAtom<int> gold => m_ints.Get(GOLD);
	public IAtom<int> tickets => m_ints.Get(TICKETS);
	public IAtom<int> spinGoldFee { get; private set; }
	public IAtom<int> spinTicketFee { get; private set; }

	public void DecrementGold(int amount) {
		Spend(GOLD, amount);
	}

	public void DecrementTicket(int amount) {
		Spend(TICKETS, amount);
	}

	// ITEMS

	public IAtom<string> activeKnife => m_strings.Get(KNIFE);
	public IAtom<string> activeCharacter => m_strings.Get(CHARACTER);
	public IAtom<string> activeBox => m_strings.Get(BOX);
	public IAtom<string[]> knives => m_lists.Get(KNIVES);
	public IAtom<string[]> characters => m_lists.Get(CHARACTERS);
	public IAtom<string[]> boxes => m_lists.Get(BOXES);

	public bool HasKnife(string key) => knives.value.Contains(key);
	public bool HasKnife(ItemDef def) => HasKnife(def.key);
	public bool HasCharacter(string key) => characters.value.Contains(key);
	public bool HasCharacter(ItemDef def) => HasCharacter(def.key);
	public bool HasBox(string key) => boxes.value.Contains(key);
	public bool HasBox(ItemDef def) => HasBox(def.key);

	public void ActivateKnife(string key) {
		m_strings.Get(KNIFE).value = key;
	}

	public void ActivateCharacter(string key) {
		m_strings.Get(CHARACTER).value = key;
	}

	public void ActivateBox(string key) {
		m_strings.Get(BOX).value = key;
	}

	/// <summary>
	/// Currency awards add their amount with no upper bound; item awards go through AddToList, so
	/// an item already owned is ignored and nothing is given in its place. Other award types match
	/// no case and change nothing.
	/// </summary>
	public void AddAward(AwardDef award) {
		switch (award.type) {
			case AwardType.Gold: m_ints.Get(GOLD).value += award.amount; break;
			case AwardType.Ticket: m_ints.Get(TICKETS).value += award.amount; break;
			case AwardType.Knife: AddToList(KNIVES, award.awardKey); break;
			case AwardType.Character: AddToList(CHARACTERS, award.awardKey); break;
			case AwardType.Box: AddToList(BOXES, award.awardKey); break;
		}
	}

	// SETS, LEVELS

	public IAtom<string[]> grabbedSets => m_lists.Get(SETS);

	public void GrabSet(string key) {
		AddToList(SETS, key);
	}

	public IAtom<string[]> chapters => m_lists.Get(CHAPTERS);
	public bool HasChapter(string key) => chapters.value.Contains(key);

	public void AddChapter(string key) {
		AddToList(CHAPTERS, key);
	}

	/// <summary>
	/// Completion is membership in the flat LEVELS list, separate from whether any LevelData was
	/// saved for the key.
	/// </summary>
	public bool HasLevel(LevelDef def) => m_lists.Get(LEVELS).value.Contains(def.key);

	public void AddLevel(string key) {
		AddToList(LEVELS, key);
	}

	public LevelData GetDataForLevel(string key) => m_levels.Get(key).value;

	public void SaveDataForLevel(string key, LevelData data) {
		// Overwrites whatever was stored, with no comparison against the earlier stars or time.
		m_levels.Get(key).value = data;
	}

	// PROFILE

	public IAtom<bool> adsDisabled { get; private set; }

	public void EnableAds() {
		m_ints.Get(NO_ADS).value = 0;
	}

	public void DisableAds() {
		m_ints.Get(NO_ADS).value = 1;
	}

	public IAtom<string> userName => m_strings.Get(USER_NAME);

	public void SetUserName(string name) {
		m_strings.Get(USER_NAME).value = name;
	}

	public IAtom<int> rating => m_ints.Get(RATING);

	public void AddRating(int amount) {
		// Negative amounts are accepted and can take the rating below zero.
		m_ints.Get(RATING).value += amount;
	}

	// ##########################################################################

	private void Spend(string key, int amount) {
		var atom = m_ints.Get(key);
		// Throws before changing anything, so a failed spend leaves the balance as it was;
		// spending exactly the balance is allowed and leaves 0.
		if (atom.value < amount) {
			throw new InvalidOperationException("Cannot spend " + amount + " of " + atom.value + " (" + key + ")");
		}
		atom.value -= amount;
	}

	private void AddToList(string key, string item) {
		var list = m_lists.Get(key);
		// Duplicates are skipped and a new item is appended at the end, which keeps the list
		// oldest first; a fresh array is assigned rather than the old one edited, so the change
		// goes through the atom's value setter.
		if (!list.value.Contains(item)) {
			list.value = list.value.Concat(new[] {item}).ToArray();
		}
	}

	/// <summary>
	/// The fee at the index; past the end of the table the last fee holds.
	/// </summary>
	private static int Fee(int[] fees, int index) {
		// Clamps only at the top: with fees {10, 20, 50}, index 1 gives 20 and index 7 gives 50;
		// an empty table or a negative index throws.
		return fees[Math.Min(index, fees.Length - 1)];
	}

	private LevelData ReadLevelData(string key) {
		if (!m_storage.HasKey(LEVEL + key)) {
			return null;
		}
		var parts = m_storage.GetString(LEVEL + key, string.Empty).Split(',');
		// Expects "stars,seconds", so "3,42" gives 3 stars and 42 seconds; a stored value without
		// a comma or with non-numbers makes the index or Parse throw.
		return new LevelData { stars = int.Parse(parts[0]), seconds = int.Parse(parts[1]) };
	}

	private void WriteLevelData(string key, LevelData data) {
		m_storage.SetString(LEVEL + key, data.stars + "," + data.seconds);
	}
}
}

using Assets.game.model.item;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using DraneTro.Async;

namespace Assets.game.logic.account {
/// <summary>
/// The player's currencies, items, levels and profile. Spending more than is held throws
/// InvalidOperationException; callers check the balance first.
/// </summary>
public interface IAccount {
	IAtom<int> gold { get; }
	IAtom<int> tickets { get; }
	IAtom<int> spinGoldFee { get; }
	IAtom<int> spinTicketFee { get; }
	void DecrementGold(int amount);
	void DecrementTicket(int amount);

	IAtom<string> activeKnife { get; }
	IAtom<string> activeCharacter { get; }
	IAtom<string> activeBox { get; }
	/// <summary>Owned keys, oldest first.</summary>
	IAtom<string[]> knives { get; }
	IAtom<string[]> characters { get; }
	IAtom<string[]> boxes { get; }
	bool HasKnife(string key);
	bool HasKnife(ItemDef def);
	bool HasCharacter(string key);
	bool HasCharacter(ItemDef def);
	bool HasBox(string key);
	bool HasBox(ItemDef def);
	void ActivateKnife(string key);
	void ActivateCharacter(string key);
	void ActivateBox(string key);
	/// <summary>Adds gold or tickets, or the item if it is not owned yet.</summary>
	void AddAward(AwardDef award);

	IAtom<string[]> grabbedSets { get; }
	void GrabSet(string key);

	IAtom<string[]> chapters { get; }
	bool HasChapter(string key);
	void AddChapter(string key);
	bool HasLevel(LevelDef def);
	void AddLevel(string key);
	/// <summary>The best result of the level, or null when it was never finished.</summary>
	LevelData GetDataForLevel(string key);
	void SaveDataForLevel(string key, LevelData data);

	IAtom<bool> adsDisabled { get; }
	void EnableAds();
	void DisableAds();

	IAtom<string> userName { get; }
	void SetUserName(string name);
	IAtom<int> rating { get; }
	void AddRating(int amount);
}
}

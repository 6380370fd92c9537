/*
 * Runs a fixed sequence of quests from QuestsDef: a stored index selects the current one, and a
 * Quest reports unlocked once the account's count for its type (owned knives, characters, boxes or
 * grabbed sets) reaches the goal, or while the stored bought flag is set. CompleteQuest sets the
 * flag; NextQuest clears it and advances the index, so a purchase does not carry over. Both values
 * are kept in IStorage through AtomStorage.
 */
using Assets.game.logic.account;
using Assets.game.model.quests;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.game.logic.quests {
/// <summary>
/// Quests taken one after another; each counts something the account holds up to its goal.
/// </summary>
public class Quests {
	private readonly QuestsDef m_def;
	private readonly IStorage m_storage = Locator.Resolve<IStorage>();
	private readonly IAccount m_account = Locator.Resolve<IAccount>();
	private readonly IMutableAtom<int> m_index;
	private readonly IMutableAtom<bool> m_bought;
	private readonly Quest[] m_quests;

	public Quests(QuestsDef def) {
		m_def = def;
		m_index = AtomStorage.IntValue(m_storage, "qs.i", 0);
		// Set by CompleteQuest for the current quest only; NextQuest clears it.
		m_bought = AtomStorage.BoolValue(m_storage, "qs.b", false);
		// Every Quest shares m_bought, so while it is set all of them report unlocked; counts are
		// read live, so items gained before a quest became current already count toward it.
		m_quests = def.items
			.Select(o => new Quest(o, () => m_bought.value || GetValue(o) >= o.value))
			.ToArray();
	}

	/// <summary>
	/// Null after the last quest.
	/// </summary>
	public Quest currentQuest {
		get { return m_index.value < m_quests.Length ? m_quests[m_index.value] : null; }
	}

	public int questCompleteGold {
		get { return m_def.completeGold; }
	}

	public int skipQuestGold {
		get { return m_def.skipGold; }
	}

	public int currentQuestNum {
		get { return m_index.value + 1; }
	}

	public int totalQuestsNum {
		get { return m_quests.Length; }
	}

	public int currentQuestValue {
		// Only valid while currentQuest is non-null; clamped so that 7 owned knives against a goal
		// of 5 reads 5.
		get { return Math.Min(GetValue(currentQuest.settings), currentQuestTotal); }
	}

	public int currentQuestTotal {
		get { return currentQuest.settings.value; }
	}

	public bool currentHasExtraAward {
		get { return currentExtraAward.Any(); }
	}

	public IEnumerable<AwardDef> currentExtraAward {
		get { return currentQuest.settings.extraAwards; }
	}

	public void CompleteQuest() {
		m_bought.value = true;
	}

	public void NextQuest() {
		m_bought.value = false;
		// No upper bound: past the last quest currentQuest becomes null.
		m_index.value++;
	}

	/// <summary>
	/// num is the 1-based number of the quest that awards the item.
	/// </summary>
	public bool IsQuestExtraAward(AwardDef award, out string num) {
		for (int i = 0; i < m_quests.Length; i++) {
			if (m_quests[i].settings.extraAwards.Contains(award)) {
				num = (i + 1).ToString();
				return true;
			}
		}

		num = null;
		return false;
	}

	private int GetValue(QuestDef quest) {
		switch (quest.type) {
		case "knives":
			return m_account.knives.value.Count();
		case "characters":
			return m_account.characters.value.Count();
		case "boxes":
			return m_account.boxes.value.Count();
		case "sets":
			return m_account.grabbedSets.value.Count();
		default:
			throw new ArgumentOutOfRangeException("type", quest.type);
		}
	}
}
}

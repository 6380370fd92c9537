using Assets.game.model.quests;
using System;

namespace Assets.game.logic.quests {
public class Quest {
	private readonly Func<bool> m_unlocked;

	public Quest(QuestDef settings, Func<bool> unlocked) {
		this.settings = settings;
		m_unlocked = unlocked;
	}

	public QuestDef settings { get; private set; }

	/// <summary>
	/// True once the goal is reached or the completion was bought.
	/// </summary>
	public bool unlocked {
		get { return m_unlocked(); }
	}
}
}

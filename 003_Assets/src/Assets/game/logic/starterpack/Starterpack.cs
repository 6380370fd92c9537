using Assets.game.logic.account;
using Assets.game.model.shared.award;
using Assets.game.model.starterpack;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using System;
using System.Linq;

namespace Assets.game.logic.starterpack {
/// <summary>
/// Time-limited offer of the first pack that still holds an item the player lacks; its key is the
/// store product id.
/// </summary>
public class Starterpack {
	private readonly StarterpackDef m_def;
	private readonly IStorage m_storage = Locator.Resolve<IStorage>();
	private readonly IAccount m_account = Locator.Resolve<IAccount>();
	private readonly TimerAtom m_timer;
	private readonly IMutableAtom<DateTime> m_startTime;

	public Starterpack(StarterpackDef def) {
		m_def = def;
		m_timer = new TimerAtom(1f);
		m_startTime = AtomStorage.DateTimeValue(m_storage, "sp.t", new DateTime());

		// The first launch opens the offer.
		if (m_startTime.value == new DateTime()) {
			Renew();
		}
	}

	/// <summary>
	/// The last pack once every item of every pack is owned.
	/// </summary>
	public StarterpackItemDef currentItem {
		get { return m_def.items.FirstOrDefault(o => o.awards.Any(IsMissing)) ?? m_def.items.Last(); }
	}

	public bool isCurrentActive {
		get { return currentActiveTimeLeft > TimeSpan.Zero; }
	}

	public TimeSpan currentActiveTimeLeft {
		get {
			m_timer.Get();
			var left = m_startTime.value + duration - DateTime.Now;
			return left > TimeSpan.Zero ? left : TimeSpan.Zero;
		}
	}

	private TimeSpan duration {
		get { return TimeSpan.FromMinutes(m_def.durationMinutes); }
	}

	public void Renew() {
		m_startTime.value = DateTime.Now;
	}

	public void Hide() {
		m_startTime.value = DateTime.Now - duration;
	}

	private bool IsMissing(AwardDef award) {
		switch (award.type) {
		case AwardType.Knife:
			return !m_account.HasKnife(award.awardKey);
		case AwardType.Character:
			return !m_account.HasCharacter(award.awardKey);
		case AwardType.Box:
			return !m_account.HasBox(award.awardKey);
		default:
			return false;
		}
	}
}
}

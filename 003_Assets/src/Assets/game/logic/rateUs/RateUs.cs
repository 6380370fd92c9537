using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.rateUs {
/// <summary>
/// Asks for a rating after every few newly completed levels until the player rates the game.
/// </summary>
public class RateUs {
	private const int LEVELS_BEFORE_ASK = 3;
	private readonly IStorage m_storage = Locator.Resolve<IStorage>();
	private readonly IMutableAtom<bool> m_rated;
	private readonly IMutableAtom<int> m_levels;

	public RateUs() {
		m_rated = AtomStorage.BoolValue(m_storage, "ru.r", false);
		m_levels = AtomStorage.IntValue(m_storage, "ru.l", 0);
	}

	public bool shouldShowRateUs {
		get { return !m_rated.value && m_levels.value >= LEVELS_BEFORE_ASK; }
	}

	public void OnNewLevelComplete() {
		m_levels.value++;
	}

	public void OnRateUs() {
		m_rated.value = true;
	}

	/// <summary>
	/// A cancel asks again after the same number of levels.
	/// </summary>
	public void OnRateUsCancel() {
		m_levels.value = 0;
	}
}
}

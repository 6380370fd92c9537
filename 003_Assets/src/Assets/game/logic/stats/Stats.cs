using DraneTro.Storage;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.stats {
/// <summary>
/// Counts app launches and play time across launches; each new Stats is one session.
/// </summary>
public class Stats {
	private readonly IStorage m_storage = Locator.Resolve<IStorage>();
	private readonly DateTime m_sessionStart = DateTime.Now;
	private readonly int m_previousSeconds;

	public Stats() {
		sessionsCount = m_storage.GetInt("st.c", 0) + 1;
		m_storage.SetInt("st.c", sessionsCount);

		// The last session's length, saved on each read, joins the total now that it is over.
		m_previousSeconds = m_storage.GetInt("st.t", 0) + m_storage.GetInt("st.l", 0);
		m_storage.SetInt("st.t", m_previousSeconds);
		m_storage.SetInt("st.l", 0);
	}

	public int sessionsCount { get; private set; }

	public TimeSpan currentSessionTimeSpan {
		get {
			var span = DateTime.Now - m_sessionStart;
			m_storage.SetInt("st.l", (int) span.TotalSeconds);
			return span;
		}
	}

	public TimeSpan totalSessionsTimeSpan {
		get { return TimeSpan.FromSeconds(m_previousSeconds) + currentSessionTimeSpan; }
	}
}
}

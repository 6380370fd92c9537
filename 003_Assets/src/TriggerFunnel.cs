/*
 * Reports each player entry into this trigger to analytics, with the active scene name and
 * nameStep. TriggerFunnelSystem is an empty system for these components.
 */
using DraneTro.Unity;
using Assets.GetOverIt.Framework.Systems;
using Assets.game.logic.analytics;
using UnityEngine.SceneManagement;

public class TriggerFunnel : MonoComponent<TriggerFunnel> {
    public string nameStep;
    /// <summary>
    /// A null result turns reporting off through the check below.
    /// </summary>
    private readonly IAnalytics m_analytics = Locator.TryResolve<IAnalytics> ();

    private void OnTriggerEnter (UnityEngine.Collider other) {
        if (other.transform.tag == "Player") {
            if (m_analytics != null) {
                string sceneName = SceneManager.GetActiveScene ().name;
                m_analytics.GameTrigger (sceneName, nameStep);
            }
        }
    }
}

public class TriggerFunnelSystem : MonoSystem<TriggerFunnel> {
}

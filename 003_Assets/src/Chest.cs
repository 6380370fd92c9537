using UnityEngine;

/// <summary>
/// A level chest: the player entering it opens its offer through GameControl, leaving closes it.
/// Once unlocked it offers nothing more.
/// </summary>
public class Chest : MonoBehaviour
{
    public enum Kind
    {
        Wooden,
        Golden
    }

    public int m_id;
    public Kind m_kind;

    public bool unlocked { get; private set; }

    public void Unlock()
    {
        unlocked = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!unlocked && other.CompareTag("Player")) FindObjectOfType<GameControl>().OpenChest(m_id, m_kind);
    }

    private void OnTriggerExit(Collider other)
    {
        if (!unlocked && other.CompareTag("Player")) FindObjectOfType<GameControl>().CloseChest(m_id, m_kind);
    }
}

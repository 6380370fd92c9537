using UnityEngine;

/// <summary>
/// On the character's Player-tagged collider, beside its Rigidbody. Traps kill through it; it tells
/// GameControl, which cuts the input, and brings the character back on Revive.
/// </summary>
public class CharacterDeath : MonoBehaviour
{
    // The speed the killing hit throws the body away from its source.
    public float m_hitSpeed = 5f;

    private bool m_dead;

    /// <summary>
    /// A trap's effect stuck on the character (the flamethrower's fire); it goes on revive.
    /// </summary>
    public GameObject EffectTrap { get; set; }

    public void Kill(Transform source)
    {
        if (m_dead) return;
        m_dead = true;
        GetComponent<Rigidbody>().velocity = (transform.position - source.position).normalized * m_hitSpeed;
        FindObjectOfType<GameControl>().OnDead();
    }

    public void Revive()
    {
        m_dead = false;
        if (EffectTrap != null) Destroy(EffectTrap);
        EffectTrap = null;
        FindObjectOfType<GameControl>().OnRevive();
    }
}

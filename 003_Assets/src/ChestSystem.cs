using UnityEngine;

/// <summary>
/// The chests of a level, unlocked by id once their reward is granted.
/// </summary>
public class ChestSystem : MonoBehaviour
{
    public Chest[] m_chests;

    public void UnlockById(int chestId)
    {
        foreach (var chest in m_chests)
        {
            if (chest.m_id == chestId) chest.Unlock();
        }
    }
}

using UnityEngine;

/// <summary>
/// On the level camera: follows the target, keeping the offset it had when the target was set.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    private Transform m_target;
    private Vector3 m_offset;

    public void SetTarget(Transform target)
    {
        m_target = target;
        m_offset = transform.position - target.position;
    }

    private void LateUpdate()
    {
        if (m_target != null) transform.position = m_target.position + m_offset;
    }
}

using System;
using UnityEngine;

/// <summary>
/// The player's character: a body in a crate swinging a hammer around itself. The controls give
/// the swing direction; physics moves the body.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class CharacterController : MonoBehaviour
{
    public event Action<bool> groundedChanged;

    // The hammer's head, swung up to m_reach away from the body.
    public Transform m_hammer;
    public float m_reach = 1.5f;
    public float m_swingSpeed = 10f;
    public float m_jumpSpeed = 6f;

    [Header("Skins, one child per item key")]
    public Transform m_characters;
    public Transform m_knives;
    public Transform m_crates;

    private Rigidbody m_body;
    private bool m_active = true;
    private bool m_grounded;
    private Vector2 m_direction;

    private void Awake()
    {
        m_body = GetComponent<Rigidbody>();
    }

    public void ActivateController()
    {
        m_active = true;
    }

    /// <summary>
    /// The hammer stops where it is and input is ignored until ActivateController.
    /// </summary>
    public void DeactivateController()
    {
        m_active = false;
        m_direction = m_hammer.localPosition / m_reach;
    }

    public void SetProfile(CharacterProfile profile)
    {
        profile.ShowOn(m_characters, m_knives, m_crates);
    }

    /// <summary>
    /// Where to swing the hammer: the direction from the body, its length the share of the reach
    /// (at most 1).
    /// </summary>
    public void Move(Vector2 direction)
    {
        if (m_active) m_direction = direction.magnitude > 1f ? direction.normalized : direction;
    }

    public void Jump()
    {
        if (m_active && m_grounded) m_body.velocity += Vector3.up * m_jumpSpeed;
    }

    private void FixedUpdate()
    {
        // GroundCheck, at the character's feet, tells whether it stands on something.
        if (m_grounded != GroundCheck.grounded)
        {
            m_grounded = GroundCheck.grounded;
            if (groundedChanged != null) groundedChanged(m_grounded);
        }
        m_hammer.localPosition = Vector3.Lerp(m_hammer.localPosition, m_direction * m_reach, m_swingSpeed * Time.deltaTime);
    }
}

/*
 * Steers a ParticleSystem's live particles toward a target on every LateUpdate, including in edit
 * mode, and kills those that come within m_destroyDistance of it. Unlike CurrencyAnimator, it
 * raises no events and never stops the system.
 */
using UnityEngine;
using UnityEngine.Events;

[ExecuteInEditMode]
[RequireComponent(typeof(ParticleSystem))]
public class MoveParticlesToTarget : MonoBehaviour
{
  [SerializeField]
  ParticleSystem m_particleSystem;

  [SerializeField]
  Transform m_target;

  [SerializeField]
  float m_speed = 1f;
  
  [SerializeField]
  float m_speedAcceleration = 0f;

  [SerializeField]
  float m_destroyDistance = 0.1f;

  ParticleSystem.Particle[] m_particles;
  
  void OnEnable()
  {
    if (m_particleSystem == null)
    {
      enabled = false;
      return;
    }

    m_particles = new ParticleSystem.Particle[m_particleSystem.main.maxParticles];
  }

  void LateUpdate()
  {
    // OnEnable disables the component when no system is assigned, so m_particleSystem is set
    // whenever this runs.
    if (!m_particleSystem.isPlaying)
      return;
    
    if (!m_target)
      return;

    var count = m_particleSystem.GetParticles(m_particles);

    for (var i = 0; i < count; i++)
    {
      var p = m_particles[i];
      var sourceVelocity = p.velocity;
      var newVelocity = (m_target.position - p.position).normalized * m_speed;
      var acceleration = newVelocity - sourceVelocity;
      p.velocity += acceleration.normalized * Time.unscaledDeltaTime * m_speedAcceleration;
      
      // Comparing squared distances avoids a square root. With the default of 0.1, a particle dies
      // once its squared distance drops below 0.01, that is, closer than 0.1 units.
      if (Vector3.SqrMagnitude(m_target.position - p.position) < m_destroyDistance * m_destroyDistance)
        p.remainingLifetime = 0;

      m_particles[i] = p;
    }

    m_particleSystem.SetParticles(m_particles, count);
  }
}

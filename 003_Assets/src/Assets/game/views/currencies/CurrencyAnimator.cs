/*
 * Steers its ParticleSystem's particles toward a target transform on every LateUpdate, including
 * in edit mode. Each particle's velocity is turned toward the target at a rate set by
 * m_speedAcceleration. Particles that have moved past the target are killed and raise
 * m_onParticleDestroyed once each. On the first playing frame with no particles left, onStop fires
 * and the system stops.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.game.views.currencies
{
  [ExecuteInEditMode]
  [RequireComponent(typeof(ParticleSystem))]
  public class CurrencyAnimator : MonoBehaviour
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
    UnityEvent m_onParticleDestroyed = new UnityEvent();

    [SerializeField]
    UnityEvent m_onStop = new UnityEvent();
    
    ParticleSystem.Particle[] m_particles;

    public ParticleSystem system => m_particleSystem;

    public int particlesCount => m_particleSystem.particleCount;

    public UnityEvent onStop => m_onStop;

    public UnityEvent onParticleDestroyed => m_onParticleDestroyed;

    void OnEnable()
    {
      if (m_particleSystem == null)
      {
        enabled = false;
        return;
      }

      // The buffer is sized to maxParticles each time the component is enabled, so GetParticles
      // has room for every live particle.
      m_particles = new ParticleSystem.Particle[m_particleSystem.main.maxParticles];
    }

    void LateUpdate()
    {
      if (!m_target)
        return;

      if (!m_particleSystem.isPlaying)
        return;
      
      // Points from the target back to the emitter and is captured once per frame. It defines
      // which side of the target counts as not yet arrived.
      var relativePosition = transform.position - m_target.position;
      
      
      var count = m_particleSystem.GetParticles(m_particles);
      
      // Stop is called only after onStop is raised, so listeners run while the system is still
      // playing.
      if (count == 0)
      {
        onStop.Invoke();
        m_particleSystem.Stop();
        return;
      }
      
      for (var i = 0; i < count; i++)
      {
        var p = m_particles[i];
        var sourceVelocity = p.velocity;
        // Each frame the velocity is pushed by m_speedAcceleration per second along the gap
        // between the wanted velocity (m_speed toward the target) and the current one. With the
        // default acceleration of 0, no steering happens.
        var newVelocity = (m_target.position - p.position).normalized * m_speed;
        var acceleration = newVelocity - sourceVelocity;
        p.velocity += acceleration.normalized * Time.unscaledDeltaTime * m_speedAcceleration;
        
        // A particle has passed the target when its offset from the target points away from the
        // emitter. With the emitter at (0,5) and the target at (0,0), relativePosition is (0,5); a
        // particle at (0,-0.1) gives a dot product of -0.5, which is ≤ 0, so it dies.
        var passedTarget = Vector3.Dot(relativePosition, p.position - m_target.position) <= 0;
        
        if (passedTarget)
        {
          p.remainingLifetime = 0;
          m_onParticleDestroyed.Invoke();
        }
        // Particle is a struct, so the changed copy has to be written back before SetParticles
        // applies it.
        m_particles[i] = p;
      }

      m_particleSystem.SetParticles(m_particles, count);
    }
  }
}

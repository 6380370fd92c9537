// Stand-in for UnityEngine.ParticleSystem: emitted particles start at the emitter, then move by their velocity and age each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // Unity's default start lifetime.
        private const float m_startLifetime = 5f;
        [SerializeField] private int m_MaxParticles = 1000;
        private readonly List<Particle> m_particles = new List<Particle>();
        // Play On Awake is on by default.
        private bool m_playing = true;

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_system;

            internal MainModule(ParticleSystem system)
            {
                m_system = system;
            }

            public int maxParticles { get { return m_system.m_MaxParticles; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get { return m_playing; } }
        public int particleCount { get { return m_particles.Count; } }

        public void Play() { m_playing = true; }

        // Emission stops; the particles alive stay.
        public void Stop() { m_playing = false; }

        // As in Unity, emitting plays a stopped system so its particles are simulated.
        public void Emit(int count)
        {
            m_playing = true;
            for (var i = 0; i < count && m_particles.Count < m_MaxParticles; i++)
                m_particles.Add(new Particle { position = transform.position, remainingLifetime = m_startLifetime });
        }

        /// <summary>
        /// Run by each frame after Update: the live particles move by their velocity and age; the
        /// ones out of lifetime die.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (var system in FindObjectsOfType<ParticleSystem>())
                for (var i = system.m_particles.Count - 1; i >= 0; i--)
                {
                    var p = system.m_particles[i];
                    p.position += p.velocity * deltaTime;
                    p.remainingLifetime -= deltaTime;
                    if (p.remainingLifetime > 0f) system.m_particles[i] = p;
                    else system.m_particles.RemoveAt(i);
                }
        }

        public int GetParticles(Particle[] particles)
        {
            var count = Mathf.Min(particles.Length, m_particles.Count);
            m_particles.CopyTo(0, particles, 0, count);
            return count;
        }

        // The first size particles replace the live ones; a particle with no lifetime left dies.
        public void SetParticles(Particle[] particles, int size)
        {
            m_particles.Clear();
            for (var i = 0; i < size; i++)
                if (particles[i].remainingLifetime > 0f) m_particles.Add(particles[i]);
        }
    }
}

// Stand-in for Unity's physics: bodies and colliders keep their values, nothing is simulated; a ray is tested against collider bounds, and a trigger overlapping a collider gets the trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>
        /// True when the ray meets the bounds of an enabled collider of an active object within the
        /// distance; as in Unity, a collider the ray starts inside is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            var d = direction.normalized;
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled) continue;
                var b = collider.bounds;
                if (origin.x > b.min.x && origin.x < b.max.x && origin.y > b.min.y && origin.y < b.max.y && origin.z > b.min.z && origin.z < b.max.z) continue;
                float near = 0f, far = maxDistance;
                if (Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
                    && Slab(origin.z, d.z, b.min.z, b.max.z, ref near, ref far)) return true;
            }
            return false;
        }

        // Narrows [near, far] to the stretch of the ray between the two planes of one axis.
        private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(direction) < 1e-8f) return origin >= min && origin <= max;
            var t1 = (min - origin) / direction;
            var t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        private static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Run by each frame after FixedUpdate: a pair of enabled colliders whose boxes overlap, one
        /// of them a trigger and one on a Rigidbody, gets OnTriggerEnter on both sides when they meet and OnTriggerExit when
        /// they part.
        /// </summary>
        internal static void Step()
        {
            var colliders = Object.FindObjectsOfType<Collider>();
            var touching = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Length; i++)
                for (var j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.enabled || !b.enabled || !(a.isTrigger || b.isTrigger) || !(HasBody(a) || HasBody(b))) continue;
                    Bounds p = a.bounds, q = b.bounds;
                    if (p.min.x <= q.max.x && q.min.x <= p.max.x && p.min.y <= q.max.y && q.min.y <= p.max.y && p.min.z <= q.max.z && q.min.z <= p.max.z)
                        touching.Add((a, b));
                }
            foreach (var pair in touching)
                if (!s_touching.Contains(pair)) Send(pair, "OnTriggerEnter");
            foreach (var pair in s_touching)
                if (!touching.Contains(pair) && pair.Item1 != null && pair.Item2 != null) Send(pair, "OnTriggerExit");
            s_touching = touching;
        }

        private static bool HasBody(Collider collider)
        {
            for (var t = collider.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null) return true;
            return false;
        }

        private static void Send((Collider, Collider) pair, string message)
        {
            Send(pair.Item1, pair.Item2, message);
            Send(pair.Item2, pair.Item1, message);
        }

        private static void Send(Collider self, Collider other, string message)
        {
            foreach (var behaviour in self.GetComponents<MonoBehaviour>()) Frames.Call(behaviour, message, other);
        }

        // No collisions are simulated, so there is nothing to ignore.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
        }
    }

    public struct LayerMask
    {
        // The engine's built-in layers, then the one the game's project settings add.
        private static readonly string[] m_layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(m_layers, layerName);
        }
    }

    [Serializable]
    public struct Bounds
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 min { get { return m_Center - m_Extents; } }
        public Vector3 max { get { return m_Center + m_Extents; } }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public enum ForceMode
    {
        Acceleration = 5
    }

    public sealed class Rigidbody : Component
    {
        [SerializeField] private RigidbodyConstraints m_Constraints;

        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
        // Kept as set: nothing moves the body.
        public Vector3 velocity { get; set; }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        // One frame of the acceleration goes into the velocity; Acceleration ignores the mass.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force * Time.deltaTime;
        }
    }

    /// <summary>
    /// A unit box on its object, scaled with it.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger;
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
}

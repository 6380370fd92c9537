// Stand-in for Unity's animation side: an Animator with no controller, and curves evaluated from their keys.
using System;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [SerializeField] private float m_Speed = 1f;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        // No controller is loaded, so there is no state to enter.
        public void Play(string stateName) { }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
    }

    [Serializable]
    public sealed class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Curve;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Curve = keys;
        }

        /// <summary>
        /// Hermite between the two keys around the time, with their tangents; before the first key
        /// and after the last it holds their values. A curve with no key gives 0, as in Unity.
        /// </summary>
        public float Evaluate(float time)
        {
            var keys = m_Curve;
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (var i = 1; i < keys.Length; i++)
            {
                if (time > keys[i].time) continue;
                var a = keys[i - 1];
                var b = keys[i];
                var span = b.time - a.time;
                var t = (time - a.time) / span;
                var t2 = t * t;
                var t3 = t2 * t;
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * span * a.outTangent
                    + (3f * t2 - 2f * t3) * b.value + (t3 - t2) * span * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
}

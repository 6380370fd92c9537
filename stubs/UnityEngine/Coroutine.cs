// Stand-in for Unity's coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour m_owner;
        // Nested IEnumerators run on the same coroutine; the top one is the one running.
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private readonly List<Coroutine> m_waiters = new List<Coroutine>();
        internal object m_wait;
        private int m_frame;
        private float m_resumeTime;
        internal bool m_finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        /// <summary>
        /// True when the coroutine waits for the coroutine step of a later frame than the one it yielded in.
        /// </summary>
        internal bool ready
        {
            get
            {
                return !m_finished && m_frame < Time.frameCount && !(m_wait is WaitForEndOfFrame) && !(m_wait is Coroutine)
                    && !(m_wait is WaitForSeconds && Time.time < m_resumeTime);
            }
        }

        internal void Resume()
        {
            m_wait = null;
            while (!m_finished)
            {
                var routine = m_stack.Peek();
                bool running;
                try
                {
                    running = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (m_finished) return;
                if (!running)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0) Finish();
                    continue;
                }
                var current = routine.Current;
                if (current is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                if (current is Coroutine other)
                {
                    if (other.m_finished) continue;
                    other.m_waiters.Add(this);
                }
                if (current is WaitForSeconds seconds) m_resumeTime = Time.time + seconds.m_seconds;
                m_wait = current;
                m_frame = Time.frameCount;
                return;
            }
        }

        internal void Stop()
        {
            m_finished = true;
            m_owner.m_coroutines.Remove(this);
        }

        private void Finish()
        {
            Stop();
            foreach (var waiter in m_waiters)
                if (!waiter.m_finished && waiter.m_wait == this) waiter.Resume();
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_predicate;

        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }

        public override bool keepWaiting { get { return !m_predicate(); } }
    }
}

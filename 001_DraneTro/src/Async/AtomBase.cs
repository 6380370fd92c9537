using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Async
{
    /// <summary>
    /// Base of every atom. While a reaction or a func atom runs, each atom it reads becomes one of
    /// its sources; a changed value marks the funcs that read it and re-runs the reactions that
    /// read it, once the outermost run or write has finished.
    /// </summary>
    public abstract class AtomBase
    {
        private static AtomBase s_current;
        private static int s_batch;
        private static int s_writes;
        private static readonly Queue<ReactionAtom> s_pending = new Queue<ReactionAtom>();

        private readonly List<AtomBase> m_subscribers = new List<AtomBase>();
        private readonly List<AtomBase> m_sources = new List<AtomBase>();
        private readonly List<int> m_seenVersions = new List<int>();
        private int m_version;
        private bool m_observing;

        /// <summary>
        /// Brings the atom up to date; with link, the reaction or func running now reads it.
        /// </summary>
        public void Update(bool link = true)
        {
            Actualize();
            var reader = s_current;
            if (!link || reader == null || reader == this || reader.m_sources.Contains(this)) return;
            reader.m_sources.Add(this);
            reader.m_seenVersions.Add(m_version);
            if (reader.m_observing) AddSubscriber(reader);
        }

        internal static int writes { get { return s_writes; } }
        internal bool observing { get { return m_observing; } }
        internal bool hasSubscribers { get { return m_subscribers.Count > 0; } }

        protected virtual void Actualize() { Refresh(); }

        /// <summary>
        /// Brings a func atom up to date; others are always up to date.
        /// </summary>
        internal virtual void Refresh() { }

        /// <summary>
        /// Tells the atom that one of its sources changed.
        /// </summary>
        internal virtual void Invalidate() { }

        /// <summary>
        /// Only func atoms stay subscribed to their sources just while someone reads them.
        /// </summary>
        internal virtual bool lazy { get { return false; } }

        internal void Bump()
        {
            m_version++;
        }

        /// <summary>
        /// Called after the value changed: funcs that read it get marked, reactions that read it
        /// run again.
        /// </summary>
        internal void Changed()
        {
            Bump();
            s_writes++;
            s_batch++;
            try
            {
                Notify();
            }
            finally
            {
                EndBatch();
            }
        }

        internal void Notify()
        {
            foreach (var subscriber in m_subscribers) subscriber.Invalidate();
        }

        /// <summary>
        /// Readers update as if the value had changed.
        /// </summary>
        internal virtual void Force()
        {
            Changed();
        }

        /// <summary>
        /// Runs body with this atom as the reader, so what it reads becomes its sources.
        /// </summary>
        internal void Track(Action body, bool observe)
        {
            Unsubscribe();
            m_sources.Clear();
            m_seenVersions.Clear();
            m_observing = observe;
            var reader = s_current;
            s_current = this;
            s_batch++;
            try
            {
                body();
            }
            finally
            {
                s_current = reader;
                EndBatch();
            }
        }

        /// <summary>
        /// True if a source has changed since this atom read it.
        /// </summary>
        internal bool SourcesChanged()
        {
            for (var i = 0; i < m_sources.Count; i++)
            {
                m_sources[i].Refresh();
                if (m_sources[i].m_version != m_seenVersions[i]) return true;
            }
            return false;
        }

        internal void Unsubscribe()
        {
            if (!m_observing) return;
            m_observing = false;
            foreach (var source in m_sources) source.RemoveSubscriber(this);
        }

        internal static void Enqueue(ReactionAtom reaction)
        {
            s_pending.Enqueue(reaction);
        }

        /// <summary>
        /// Treats every atom the read touches as changed.
        /// </summary>
        internal static void ForceSources(Action read)
        {
            var probe = new ReactionAtom(read);
            probe.Track(read, false);
            s_batch++;
            try
            {
                foreach (var source in probe.m_sources) source.Force();
            }
            finally
            {
                EndBatch();
            }
        }

        private void AddSubscriber(AtomBase subscriber)
        {
            m_subscribers.Add(subscriber);
            if (!lazy || m_observing) return;
            m_observing = true;
            foreach (var source in m_sources) source.AddSubscriber(this);
        }

        private void RemoveSubscriber(AtomBase subscriber)
        {
            m_subscribers.Remove(subscriber);
            if (lazy && m_subscribers.Count == 0) Unsubscribe();
        }

        private static void EndBatch()
        {
            if (s_batch == 1)
            {
                while (s_pending.Count > 0)
                {
                    try
                    {
                        s_pending.Dequeue().RunIfChanged();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            s_batch--;
        }
    }
}

using System.Collections.Generic;

namespace DraneTro.Async
{
    /// <summary>
    /// Computes its value on first read and keeps it; it computes again only after an atom it read
    /// has changed.
    /// </summary>
    internal class FuncAtom<T> : AtomBase, IAtom<T>
    {
        private readonly AtomPull<T> m_pull;
        private T m_value;
        private bool m_computed;
        private bool m_dirty;
        private int m_checkedAt;

        public FuncAtom(AtomPull<T> pull)
        {
            m_pull = pull;
        }

        public T value
        {
            get
            {
                Update();
                return m_value;
            }
        }

        public T Get()
        {
            return value;
        }

        internal override bool lazy { get { return true; } }

        internal override void Refresh()
        {
            // A func nobody reads gets no change notice, so it checks its sources after any write.
            if (m_computed && !m_dirty && (observing || m_checkedAt == writes)) return;
            if (!m_computed || SourcesChanged()) Compute(m_pull);
            m_dirty = false;
            m_checkedAt = writes;
        }

        internal override void Invalidate()
        {
            if (m_dirty) return;
            m_dirty = true;
            Notify();
        }

        internal override void Force()
        {
            m_computed = false;
            Changed();
        }

        /// <summary>
        /// Runs pull as the reader of its sources; true if the value changed.
        /// </summary>
        protected bool Compute(AtomPull<T> pull)
        {
            var next = default(T);
            Track(() => next = pull(), hasSubscribers);
            m_dirty = false;
            m_checkedAt = writes;
            if (m_computed && EqualityComparer<T>.Default.Equals(m_value, next)) return false;
            m_computed = true;
            m_value = next;
            Bump();
            return true;
        }
    }

    /// <summary>
    /// A func atom that can be set: the pull gets the set value in its request and returns the
    /// value to keep.
    /// </summary>
    internal class RequestAtom<T> : FuncAtom<T>, IMutableAtom<T>
    {
        private readonly AtomPullWithRequest<T> m_pull;

        public RequestAtom(AtomPullWithRequest<T> pull) : base(() => pull(new AtomRequest<T>()))
        {
            m_pull = pull;
        }

        public new T value
        {
            get { return base.value; }
            set { if (Compute(() => m_pull(new AtomRequest<T>(value)))) Changed(); }
        }
    }
}

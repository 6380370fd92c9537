using System.Collections.Generic;

namespace DraneTro.Async
{
    /// <summary>
    /// Holds a value; setting a different one updates its readers, an equal one does nothing.
    /// </summary>
    public class ValueAtom<T> : AtomBase, IMutableAtom<T>
    {
        protected T m_value;

        public ValueAtom(T value)
        {
            m_value = value;
        }

        public T value
        {
            get
            {
                Update();
                return m_value;
            }
            set
            {
                if (EqualityComparer<T>.Default.Equals(m_value, value)) return;
                m_value = value;
                Changed();
            }
        }

        public T Get()
        {
            return value;
        }
    }
}

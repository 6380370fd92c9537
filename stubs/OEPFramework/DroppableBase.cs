// Stand-in for OEPFramework's DroppableBase: an object dropped once, with a hook for what it releases.
namespace OEPFramework
{
    public abstract class DroppableBase
    {
        private bool m_dropped;

        public void Drop()
        {
            if (m_dropped)
                return;
            m_dropped = true;
            OnDrop();
        }

        protected virtual void OnDrop()
        {
        }
    }
}

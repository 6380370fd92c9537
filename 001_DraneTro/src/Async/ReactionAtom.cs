using System;

namespace DraneTro.Async
{
    /// <summary>
    /// Does not run when made. Update runs the action and links it to every atom it reads, so it
    /// runs again after one of them changes; Unlink drops those links until the next Update.
    /// </summary>
    public class ReactionAtom : AtomBase
    {
        private readonly Action m_action;
        private bool m_queued;

        public ReactionAtom(Action action)
        {
            m_action = action;
        }

        public void Unlink()
        {
            Unsubscribe();
        }

        protected override void Actualize()
        {
            Track(m_action, true);
        }

        internal override void Invalidate()
        {
            if (m_queued) return;
            m_queued = true;
            Enqueue(this);
        }

        internal void RunIfChanged()
        {
            m_queued = false;
            if (observing && SourcesChanged()) Actualize();
        }
    }
}

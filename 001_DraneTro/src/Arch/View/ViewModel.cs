/*
 * Base view model carrying a Key; UIView calls its empty attach and detach hooks when the model is
 * set on a view or removed from it.
 */
using DraneTro.Async;
using JetBrains.Annotations;

namespace DraneTro.Arch.View
{
    public abstract class ViewModel : IViewModel, IHasKey
    {
        private readonly Key m_key;

        public ViewModel(Key key)
        {
            m_key = key;
        }

        public Key key { get { return m_key; } }

        public virtual void DidViewAttached()
        {
        }

        public virtual void DidViewDetached()
        {
        }
    }
}

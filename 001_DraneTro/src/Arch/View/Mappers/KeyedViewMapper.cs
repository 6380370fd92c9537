/*
 * Adapts ViewMapperBase to keyed models: items are matched on their key, and creating or removing
 * a view is handed to two callbacks given at construction. Both callbacks are required, and if
 * either is null the constructor throws ArgumentNullException.
 */
using System;

// ReSharper disable  InconsistentNaming
namespace DraneTro.Arch.View.Mappers
{
    /// <summary>
    /// IView&lt;IHasKey&gt; view mapper implementation based on ViewMapperBase and generics.
    /// </summary>
    public class KeyedViewMapper : ViewMapperBase<IView<IHasKey>, IHasKey>
    {
        public delegate IView<IHasKey> ItemAdded(IHasKey model);
        
        public delegate void ItemRemoved(IView<IHasKey> view);
        
        private readonly ItemAdded m_onAdded;

        private readonly ItemRemoved m_onRemoved;

        public KeyedViewMapper(ItemAdded onAdded, ItemRemoved onRemoved)
        {
            if (onAdded == null)
            {
                throw new ArgumentNullException("onAdded");
            }
            
            if (onRemoved == null)
            {
                throw new ArgumentNullException("onRemoved");
            }

            m_onAdded = onAdded;
            m_onRemoved = onRemoved;
        }

        protected override bool AreModelsEquals(ref IHasKey a, ref IHasKey b)
        {
            // A null key never matches, so a model without a key is never paired with an existing
            // view, not even when compared with itself.
            if (a.key == null || b.key == null)
            {
                return false;
            }
            
            return a.key == b.key;
        }

        protected override IView<IHasKey> OnAdded(IHasKey model)
        {
            return m_onAdded(model);
        }

        protected override void OnRemoved(IView<IHasKey> view)
        {
            m_onRemoved(view);
        }
    }
}

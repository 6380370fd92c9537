/*
 * Callback-based view mapper for struct models. Models are matched with their Equals, and adding
 * or removing a view is handed to the two delegates given at construction, both of which must be
 * non-null or the constructor throws.
 */
using System;

namespace DraneTro.Arch.View.Mappers
{
    public class StructViewMapper<TView, TViewModel> : ViewMapperBase<TView, TViewModel> where TView: IView<TViewModel> where TViewModel: struct
    {
        public delegate TView ItemAdded(TViewModel model);

        public delegate void ItemRemoved(TView view);

        private readonly ItemAdded m_onAdded;

        private readonly ItemRemoved m_onRemoved;
        
        public StructViewMapper(ItemAdded onAdded, ItemRemoved onRemoved)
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

        protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
        {
            return a.Equals(b);
        }

        protected override TView OnAdded(TViewModel model)
        {
            return m_onAdded(model);
        }

        protected override void OnRemoved(TView view)
        {
            m_onRemoved(view);
        }
    }
}

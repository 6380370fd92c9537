/*
 * Uses the same pooled create-and-recycle flow as PooledKeyedViewMapper, but for struct models of
 * any type, with the view type as a type parameter. Models are matched with Equals, so under the
 * default struct Equals two models count as the same item only when all their fields are equal.
 */
using System;
using UnityEngine;

namespace DraneTro.Arch.View.Mappers
{
    public class PooledStructViewMapper<TView, TViewModel> : ViewMapperBase<TView, TViewModel>
        where TView : IView<TViewModel>
        where TViewModel : struct
    {
        private readonly Func<TViewModel, TView> m_prefabSelector;

        private readonly Func<Transform> m_parentSelector;
        
        private readonly bool m_worldPositionStays;

        /// <summary>
        /// A fixed parent is wrapped in a selector that always returns it.
        /// </summary>
        public PooledStructViewMapper(
            Func<TViewModel, TView> prefabSelector, 
            Transform parent,
            bool worldPositionStays
        ) : this(
            prefabSelector, () => parent, worldPositionStays)
        {
        }

        public PooledStructViewMapper(
            Func<TViewModel, TView> prefabSelector,
            Func<Transform> parentSelector, 
            bool worldPositionStays)
        {
            m_prefabSelector = prefabSelector;
            m_parentSelector = parentSelector;
            m_worldPositionStays = worldPositionStays;
        }

        protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
        {
            return a.Equals(b);
        }

        protected override TView OnAdded(TViewModel model)
        {
            return PooledViewMapperUtils.Instantiate(
                model, 
                m_prefabSelector, 
                m_parentSelector,
                m_worldPositionStays);
        }

        protected override void OnRemoved(TView view)
        {
            PooledViewMapperUtils.Destroy(view);
        }
    }
}

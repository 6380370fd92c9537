/*
 * Maps keyed models to views drawn from GameObjectPool. For each model a prefab is chosen,
 * instantiated under the parent the selector returns and shown, and a removed view is hidden and
 * then recycled; both steps go through PooledViewMapperUtils. Items are matched on non-null keys,
 * as in KeyedViewMapper.
 */
using System;
using UnityEngine;

// ReSharper disable InconsistentNaming
namespace DraneTro.Arch.View.Mappers
{
    /// <summary>
    /// IView&lt;IHasKey&gt; view mapper based on ViewMapperBase which uses GameObjectPool to handle creation and recycling
    /// </summary>
    public class PooledKeyedViewMapper : ViewMapperBase<IView<IHasKey>, IHasKey>
    {
        private readonly Func<IHasKey, IView<IHasKey>> m_prefabSelector;

        private readonly Func<Transform> m_parentSelector;
        
        private readonly bool m_worldPositionStays;

        /// <summary>
        /// Wraps the fixed parent in a selector that returns it, so both constructors store the
        /// same kind of state.
        /// </summary>
        public PooledKeyedViewMapper(
            Func<IHasKey, IView<IHasKey>> prefabSelector, 
            Transform parent,
            bool worldPositionStays
            ) : this(
            prefabSelector, () => parent, worldPositionStays)
        {
        }

        public PooledKeyedViewMapper(
            Func<IHasKey, IView<IHasKey>> prefabSelector,
            Func<Transform> parentSelector, 
            bool worldPositionStays)
        {
            m_prefabSelector = prefabSelector;
            // The selector runs on every add, so the parent is looked up again for each view that
            // is created.
            m_parentSelector = parentSelector;
            m_worldPositionStays = worldPositionStays;
        }

        protected override bool AreModelsEquals(ref IHasKey a, ref IHasKey b)
        {
            // Models with a null key never count as the same item.
            if (a.key == null || b.key == null)
            {
                return false;
            }
            
            return a.key == b.key;
        }

        protected override IView<IHasKey> OnAdded(IHasKey model)
        {
            return PooledViewMapperUtils.Instantiate(
                model, 
                m_prefabSelector, 
                m_parentSelector, 
                m_worldPositionStays);
        }

        protected override void OnRemoved(IView<IHasKey> view)
        {
            PooledViewMapperUtils.Destroy(view);
        }
   }
}

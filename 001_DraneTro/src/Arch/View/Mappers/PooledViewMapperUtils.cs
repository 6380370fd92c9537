/*
 * Shared creation and removal for the pooled mappers: creating a view takes a pooled copy of the
 * chosen prefab and shows it, and removing one waits for the view's hide future before recycling
 * it.
 */
using System;
using DraneTro.Pools;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DraneTro.Arch.View.Mappers
{
    internal static class PooledViewMapperUtils
    {
        public static TView Instantiate<TView, TViewModel>(
            TViewModel model, 
            Func<TViewModel, TView> prefabSelector,
            Func<Transform> parentSelector,
            bool worldPositionStays)
            where TView : IView<TViewModel>
        {
            var prefab = prefabSelector.Invoke(model);
            var instance = GameObjectPool
                .Instantiate(prefab.gameObject, parentSelector.Invoke(), worldPositionStays)
                .GetComponent<TView>();
            // Recycling keeps coordinates, so a pooled object can return with an old position;
            // this reset clears it, and callers such as ScrollListView set the real position
            // afterwards.
            instance.rectTransform.anchoredPosition = Vector2.zero;
            // The Show future is not awaited, so the instance is returned while it may still be
            // animating.
            instance.Show();
            
            return instance;
        }

        public static void Destroy(IView view)
        {
            view.Hide().Then(() =>
            {
                // Recycled with its current parent and coordinates, and not destroyed if no pool
                // knows the object.
                GameObjectPool.Recycle(view.gameObject, restoreParentAndCoordinates: false, destroyIfPoolNotFound: false);
            });
        }
    }
}

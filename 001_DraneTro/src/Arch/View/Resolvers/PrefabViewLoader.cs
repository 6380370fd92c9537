/*
 * Loads prefabs by name from Resources and caches the IView<IHasKey> component found on each one,
 * so later lookups skip loading. The cached object is the prefab's own component, not a scene
 * instance, and callers use it for sizing and as a pool source.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Arch.View.Resolvers
{
    internal class PrefabViewLoader
    {
        private readonly Dictionary<string, IView<IHasKey>> m_viewCache = new Dictionary<string, IView<IHasKey>>();

        public IView<IHasKey> LoadView(string prefabName)
        {
            IView<IHasKey> view;
            if (m_viewCache.TryGetValue(prefabName, out view))
            {
                return view;
            }
            
            var prefab = Resources.Load(prefabName) as GameObject;
            // Each failure is logged and returns null without caching, so a failing name is loaded
            // again on the next request.
            if (prefab == null)
            {
                Debug.LogErrorFormat("Failed to load prefab '{0}'", prefabName);
                return null;
            }

            var viewInterface = prefab.GetComponent<IView>();
            if (viewInterface == null)
            {
                Debug.LogErrorFormat("Failed to get IView from prefab '{0}'", prefabName);
                return null;
            }

            view = viewInterface as IView<IHasKey>;
            if (view == null)
            {
                Debug.LogErrorFormat("Failed to get IView<IHasKey> from prefab '{0}'. Missing KeyedUIView?", prefabName);
                return null;
            }
            
            m_viewCache.Add(prefabName, view);
            return view;
        }
    }
}

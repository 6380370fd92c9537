using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Pools
{
    /// <summary>
    /// A copy handed back with Recycle is reused by the next Instantiate of the same prefab. A pooled
    /// copy that gets destroyed (with its parent, or with the scene) is simply skipped.
    /// </summary>
    public static class GameObjectPool
    {
        private class Pool
        {
            public readonly Stack<GameObject> free = new Stack<GameObject>();
            public Vector3 localPosition;
            public Quaternion localRotation;
            public Vector3 localScale;
        }

        private static readonly Dictionary<GameObject, Pool> s_pools = new Dictionary<GameObject, Pool>();
        private static readonly Dictionary<GameObject, Pool> s_instances = new Dictionary<GameObject, Pool>();
        private static Transform s_root;

        /// <summary>
        /// The copy is returned active, even if the prefab is inactive.
        /// </summary>
        public static GameObject Instantiate(GameObject prefab, Transform parent, bool worldPositionStays)
        {
            Pool pool;
            if (!s_pools.TryGetValue(prefab, out pool))
            {
                var transform = prefab.transform;
                s_pools.Add(prefab, pool = new Pool
                {
                    localPosition = transform.localPosition,
                    localRotation = transform.localRotation,
                    localScale = transform.localScale
                });
            }

            GameObject instance = null;
            while (instance == null && pool.free.Count > 0)
            {
                instance = pool.free.Pop();
            }

            if (instance == null)
            {
                instance = Object.Instantiate(prefab, parent, worldPositionStays);
                s_instances.Add(instance, pool);
            }
            else
            {
                instance.transform.SetParent(parent, worldPositionStays);
            }
            instance.SetActive(true);
            return instance;
        }

        /// <summary>
        /// restoreParentAndCoordinates moves the object under the pool's own root with the prefab's
        /// local position, rotation and scale; otherwise it stays where it is. An object that did not
        /// come from a pool is destroyed if destroyIfPoolNotFound, else left alone.
        /// </summary>
        public static void Recycle(GameObject instance, bool restoreParentAndCoordinates = true,
            bool destroyIfPoolNotFound = true, bool deactivate = true)
        {
            Pool pool;
            if (!s_instances.TryGetValue(instance, out pool))
            {
                if (destroyIfPoolNotFound)
                {
                    Object.Destroy(instance);
                }
                return;
            }

            if (deactivate)
            {
                instance.SetActive(false);
            }

            if (restoreParentAndCoordinates)
            {
                if (s_root == null)
                {
                    s_root = new GameObject("GameObjectPool").transform;
                }
                var transform = instance.transform;
                transform.SetParent(s_root, false);
                transform.localPosition = pool.localPosition;
                transform.localRotation = pool.localRotation;
                transform.localScale = pool.localScale;
            }
            pool.free.Push(instance);
        }
    }
}

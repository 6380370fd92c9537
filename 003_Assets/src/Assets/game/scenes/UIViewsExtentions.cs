/*
 * Pools view GameObjects by prefab path. Resolve takes an idle instance from that path's stack, or
 * makes a new one from a cached Resources prefab. It then records which path the view came from,
 * moves it last among its siblings and assigns the model. Drop looks up the recorded path, pushes
 * the GameObject back onto that path's stack and resets the model. Preload puts one inactive
 * instance into a path's pool ahead of time. The extension methods hide a view and drop it, either
 * after the hide future completes or straight away.
 */
using System.Collections.Generic;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Pools;
using UnityEngine;

namespace Assets.game.scenes
{
    public static class UIViewsExtensions
    { 
        public static Future HideAndDrop(this IView view)
        {
            // A null view gets Future.Value() instead of an exception, so callers can chain on the
            // result either way.
            if (view == null) return Future.Value();
            // Drop waits until the hide future completes, so the view goes back to the pool only
            // after any hide transition has finished.
            return view.Hide().Then(() =>
                                    {
                                        UIViews.Drop(view);
                                    });
        }

        public static void HideAndDropImmediate(this IView view)
        {
            if (view == null) return;
            // The future from Hide is not awaited, so the view is pooled in this same call while
            // any transition may still be running.
            view.Hide();
            UIViews.Drop(view);
        }
        
    }
    public static class UIViews
    {
        /// <summary>
        /// Default parent for views that Resolve creates or reuses when no root is passed in.
        /// </summary>
        public static Transform root { get; set; }

        

        public static void Preload(string prefabPath)
        {
            if (prefabPath == null) throw new System.ArgumentNullException("prefabPath");
            // The instance is created with no parent and inactive, then pushed into the pool, so
            // the next Resolve for this path reuses it instead of instantiating.
            var gameObject = InstantiateGO(prefabPath, null);
            ReturnGO(prefabPath, gameObject);
        }

        public static TView Resolve<TView,TModel>(string prefabPath, TModel model, Transform root = null) where TView: IView<TModel>
        {
            if (prefabPath == null) throw new System.ArgumentNullException("prefabPath");
            if (model == null) throw new System.ArgumentNullException("model");
            root = root ?? UIViews.root;
            TView view ;
            Stack<GameObject> stack;
            // A pooled instance is only reparented here; with worldPositionStays false, it keeps
            // its local layout values under the new root.
            if (m_gameObjects.TryGetValue(prefabPath, out stack) && stack.Count > 0)
            {
                var gameObject = stack.Pop();
                view = gameObject.GetComponent<TView>();
                view.rectTransform.SetParent(root, false);
            }
            else
            {
                var gameObject = InstantiateGO(prefabPath, root);
                view = gameObject.GetComponent<TView>();
                // Only fresh instances are checked here; the message names the expected view type
                // and the prefab path.
                if (view == null) throw new System.Exception(typeof(TView).Name + " not attached to " +prefabPath);
            }
            // Dictionary.Add throws on a duplicate key, so a view that is already registered and
            // not yet dropped cannot be resolved again.
            m_pathes.Add(view, prefabPath);
            // As the last sibling, the view draws above the earlier UI children of the same
            // parent.
            view.rectTransform.SetAsLastSibling();
            view.model = model;
            return view; 
        }

        public static void Drop<TView>(TView view) where TView: IView
        {
            if (view == null) throw new System.ArgumentNullException("view");
            string path;
            // A view that Resolve never returned, or one already dropped, has no entry, so a
            // second Drop of the same view does nothing.
            if (!m_pathes.TryGetValue(view, out path)) return;
            m_pathes.Remove(view);
            ReturnGO(path, view.rectTransform.gameObject);
            view.ResetModel();
        }

        private static GameObject InstantiateGO(string prefabPath, Transform parent)
        {
            GameObject prefab;
            // Each prefab path is loaded from Resources once and then served from m_prefabs; a
            // missing asset throws instead of being cached as null.
            if (!m_prefabs.TryGetValue(prefabPath, out prefab))
            {
                prefab = Resources.Load<GameObject>(prefabPath);
                if (prefab == null) throw new System.Exception("prefab " + prefabPath+ " not exists");
                m_prefabs.Add(prefabPath, prefab);
            }
            var gameObject = GameObjectPool.Instantiate(prefab, parent, false);
            // Every instance starts inactive, whether it goes straight to the pool or to a caller
            // of Resolve.
            gameObject.SetActive(false);
            return gameObject;
        }

        private static void ReturnGO(string prefabPath, GameObject gameObject)
        {
            Stack<GameObject> stack;
            if (!m_gameObjects.TryGetValue(prefabPath, out stack))
            {
                // The stack for a path is created the first time an instance of that path is
                // returned.
                m_gameObjects.Add(prefabPath, stack = new Stack<GameObject>());
            }
            stack.Push(gameObject);
        }

        /// <summary>
        /// Loaded prefabs, keyed by Resources path.
        /// </summary>
        static Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();
        /// <summary>
        /// Path each live view was resolved from, used by Drop to pick the right pool.
        /// </summary>
        static Dictionary<IView, string> m_pathes = new Dictionary<IView, string>();
        /// <summary>
        /// Idle instances waiting for reuse, one stack per prefab path.
        /// </summary>
        static Dictionary<string, Stack<GameObject>> m_gameObjects = new Dictionary<string, Stack<GameObject>>();
    }
}

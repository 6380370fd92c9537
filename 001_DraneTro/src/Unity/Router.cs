using System;
using System.Collections.Generic;

namespace DraneTro.Unity
{
    /// <summary>
    /// A stack of scenes: SetScene replaces the whole stack with a new root, PushScene puts a scene
    /// on top. A pushed scene may pause the scene below it until it leaves; a scene not covered that
    /// way is Presented. The top scene is the active one and gets Focused, the one it covers Lost.
    /// </summary>
    public class Router<TScene> where TScene : class, IAppScene
    {
        private class Entry
        {
            public TScene scene;
            public bool pauseBelow;
            public Action onRemoved;
        }

        private readonly List<Entry> m_stack = new List<Entry>();
        private TScene m_focused;

        public TScene activeScene
        {
            get { return m_stack.Count == 0 ? null : m_stack[m_stack.Count - 1].scene; }
        }

        public Type activeSceneType
        {
            get { return activeScene == null ? null : activeScene.GetType(); }
        }

        /// <summary>
        /// The factory runs while the old scenes are still in place; they are dropped after it, and
        /// scenes the factory pushed stay above the new root.
        /// </summary>
        public void SetScene<T>(Func<T> factory) where T : TScene
        {
            var old = m_stack.ToArray();
            TScene scene = factory();
            for (var i = old.Length - 1; i >= 0; i--)
                Remove(old[i]);
            m_stack.Insert(0, new Entry { scene = scene });
            OnCreated(scene);
            UpdateState(0);
            Focus();
            foreach (var entry in old)
                Removed(entry);
        }

        /// <summary>
        /// onRemoved is called once the scene has left the stack, by RouteBack or by SetScene.
        /// </summary>
        public void PushScene(Func<TScene> factory, bool pauseBelow = true, Action onRemoved = null)
        {
            var index = m_stack.Count;
            var scene = factory();
            m_stack.Insert(index, new Entry { scene = scene, pauseBelow = pauseBelow, onRemoved = onRemoved });
            UpdateState(index - 1);
            OnCreated(scene);
            UpdateState(index);
            Focus();
        }

        /// <summary>
        /// Drops the scene and takes it off the stack; the root, or a scene not in the stack, stays
        /// and gives false.
        /// </summary>
        protected bool RouteBack(TScene scene)
        {
            var index = m_stack.FindIndex(e => e.scene == scene);
            if (index <= 0)
                return false;
            var entry = m_stack[index];
            Remove(entry);
            UpdateState(index - 1);
            Focus();
            Removed(entry);
            return true;
        }

        protected virtual void OnCreated(TScene scene)
        {
        }

        protected virtual void OnPaused(TScene scene)
        {
        }

        protected virtual void OnResumed(TScene scene)
        {
        }

        protected virtual void OnDropped(TScene scene)
        {
        }

        private void Remove(Entry entry)
        {
            m_stack.Remove(entry);
            if (m_focused == entry.scene)
                m_focused = null;
            entry.scene.Drop();
            OnDropped(entry.scene);
        }

        private static void Removed(Entry entry)
        {
            if (entry.onRemoved != null)
                entry.onRemoved();
        }

        /// <summary>
        /// A scene is paused while the scene right above it was pushed with pauseBelow, and
        /// presented otherwise.
        /// </summary>
        private void UpdateState(int index)
        {
            if (index < 0)
                return;
            var scene = m_stack[index].scene;
            var covered = index + 1 < m_stack.Count && m_stack[index + 1].pauseBelow;
            if (covered && scene.sceneState != SceneState.Paused)
            {
                scene.ApplySceneEvent(SceneEvent.Pause);
                OnPaused(scene);
            }
            else if (!covered && scene.sceneState != SceneState.Presented)
            {
                scene.ApplySceneEvent(SceneEvent.Resume);
                OnResumed(scene);
            }
        }

        /// <summary>
        /// The top scene is told it has the focus after every change, so it can apply what it
        /// shows around itself again.
        /// </summary>
        private void Focus()
        {
            var top = activeScene;
            if (m_focused != null && m_focused != top)
                m_focused.ApplySceneEvent(SceneEvent.Lost);
            m_focused = top;
            if (top != null)
                top.ApplySceneEvent(SceneEvent.Focused);
        }
    }
}

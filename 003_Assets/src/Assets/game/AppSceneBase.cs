/*
 * Scenes get the router and the context from Locator on each access, so both must be registered
 * before a scene uses them. The router's Focused event reapplies the header the scene last set
 * before OnFocus runs, so each scene restores its own header when it comes back to the top. Back
 * goes through OnBack, which by default asks the router to take this scene off the stack.
 */
using System;
using System.Collections.Generic;
using DraneTro.Unity;
using OEPFramework;

namespace Assets.game
{
    /// <summary>
    /// Base of the app's scenes: the router and context, the header the scene shows, per-scene
    /// memos, and scene events turned into the On* hooks. A Pause or Resume that would not change
    /// the state is ignored.
    /// </summary>
    public abstract class AppSceneBase : DroppableBase, IAppScene
    {
        /// <summary>
        /// Memo values live as long as the scene; nothing in this class removes them.
        /// </summary>
        private readonly Dictionary<string, object> m_cache = new Dictionary<string, object>();
        /// <summary>
        /// Starts as Created, and the first Resume moves the scene to Presented.
        /// </summary>
        private SceneState m_sceneState = SceneState.Created;
        private HeaderState m_header;

        protected AppSceneBase()
        {
        }

        protected IAppRouter router
        {
            // This throws InvalidOperationException if no IAppRouter is registered at the time of
            // access.
            get { return Locator.Resolve<IAppRouter>(); }
        }

        protected IAppContext context
        {
            get { return Locator.Resolve<IAppContext>(); }
        }

        public SceneState sceneState
        {
            get { return m_sceneState; }
        }

        /// <summary>
        /// Applied at once, and again each time the scene gets the focus.
        /// </summary>
        protected void SetHeader(HeaderState header)
        {
            m_header = header;
            ApplyHeader();
        }

        /// <summary>
        /// The factory runs only on the first call for a name; later calls cast the stored value,
        /// so reusing a name with a different T throws InvalidCastException.
        /// </summary>
        protected T Cached<T>(string name, Func<T> factory)
        {
            object value;
            if (!m_cache.TryGetValue(name, out value))
                m_cache.Add(name, value = factory());
            return (T) value;
        }

        protected TValue Cached<TKey, TValue>(string name, TKey key, Func<TKey, TValue> factory)
        {
            // A two-level memo: for example, Cached("icons", 3, f) calls f(3) once and stores the
            // result in the dictionary kept under "icons", and later calls with key 3 return that
            // same value.
            var values = Cached(name, () => new Dictionary<TKey, TValue>());
            TValue value;
            if (!values.TryGetValue(key, out value))
                values.Add(key, value = factory(key));
            return value;
        }

        public void Back()
        {
            OnBack();
        }

        public void ApplySceneEvent(SceneEvent sceneEvent)
        {
            switch (sceneEvent)
            {
                case SceneEvent.Pause:
                    if (m_sceneState == SceneState.Paused)
                        return;
                    m_sceneState = SceneState.Paused;
                    OnPause();
                    break;
                case SceneEvent.Resume:
                    if (m_sceneState == SceneState.Presented)
                        return;
                    m_sceneState = SceneState.Presented;
                    OnResume();
                    break;
                case SceneEvent.Drop:
                    Drop();
                    break;
                case SceneEvent.Focused:
                    // The header goes first so that OnFocus overrides see the header already
                    // applied.
                    ApplyHeader();
                    OnFocus();
                    break;
                case SceneEvent.Lost:
                    OnFocusLost();
                    break;
            }
        }

        protected virtual void OnBack()
        {
            // The bool the router returns is ignored here.
            router.RouteBack(this);
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnFocus()
        {
        }

        protected virtual void OnFocusLost()
        {
        }

        private void ApplyHeader()
        {
            // A scene that never called SetHeader leaves the header as it was.
            if (m_header != null)
                context.SetHeaderEnabled(m_header.back, m_header.gold, m_header.ticket, m_header.settings, m_header.footer);
        }
    }
}

/*
 * Unity behaviour that bootstraps the app and pumps its update loops. Awake sets up the loops,
 * creates the router and the App, registers the router with the Locator, installs a Unity logger
 * and sets a placeholder preloader scene. The static router and app are null until Awake runs.
 * Each Unity update callback runs the matching EngineLoopManager loop, and releasing Escape sends
 * Back to the active scene.
 */
using Assets.game.scenes.game;
using DraneTro.Logging;
using DraneTro.Logging.Unity;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;

namespace Assets.game.app
{
    public class GameLoop : MonoBehaviour
    {
        /// <summary>
        /// Placeholder root scene that always reports Paused and ignores events and Back, so Escape
        /// before the first real scene does nothing.
        /// </summary>
        private class PreloaderScene : DroppableBase, IAppScene
        {
            public SceneState sceneState
            {
                get { return SceneState.Paused; }
            }

            public void ApplySceneEvent(SceneEvent sceneEvent)
            {
            }

            public void Back()
            {
            }
        }
        
        static AppRouter m_router;
        internal static AppRouter router { get { return m_router; } }

        static App m_app;
        internal static App app { get { return m_app; } }

        void Awake()
        {
            Loops.Setup();
            m_router = new AppRouter();
            DraneTro.Unity.Locator.Register<IAppRouter>(m_router);
            m_app = new App(m_router);
            
            LogManager.factory = new UnityLoggerFactory();
            (LogManager.factory as UnityLoggerFactory).logType = UnityLoggerFactory.LogType.Everything;
            
            // Setting a scene here means activeScene is non-null when Back or OpenLoader first
            // run.
            m_router.SetScene<PreloaderScene>(() => new PreloaderScene());
        }

        public static void Back()
        {
            m_router.activeScene.Back();
        }

        void FixedUpdate()
        {
            EngineLoopManager.Execute(Loops.FIXED_UPDATE);
        }

        void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
                Back();

            EngineLoopManager.Execute(Loops.UPDATE);
        }

        void LateUpdate()
        {
            EngineLoopManager.Execute(Loops.LATE_UPDATE);
        }
        
        private void OnApplicationPause(bool pauseStatus)
        {
        }
        
        private void OnApplicationQuit()
        {
        }
    }
}

/*
 * Tests the router's scene stack with a double that logs each event and drop and tracks paused or
 * presented. SetScene installs a root. PushScene stacks a scene and pauses the one below when its
 * flag is true or left out, but leaves it presented when the flag is false. RouteBack, reached
 * through a small subclass, drops the top, resumes and focuses the scene below and runs the
 * on-leave callback. A new SetScene drops the old stack and runs the callbacks still pending.
 */
using System.Collections.Generic;
using DraneTro.Unity;
using Xunit;

namespace Game.Tests.App
{
    public class RouterTests
    {
        private class Scene : IAppScene
        {
            public readonly string name;
            public readonly List<string> log;
            public SceneState sceneState { get; private set; }

            public Scene(string name, List<string> log)
            {
                this.name = name;
                this.log = log;
            }

            /// <summary>
            /// Every event is logged as name and event so the order can be checked, but only Pause
            /// and Resume change the state.
            /// </summary>
            public void ApplySceneEvent(SceneEvent sceneEvent)
            {
                log.Add(name + " " + sceneEvent);
                if (sceneEvent == SceneEvent.Pause) sceneState = SceneState.Paused;
                if (sceneEvent == SceneEvent.Resume) sceneState = SceneState.Presented;
            }

            public void Back() {}
            public void Drop() { log.Add(name + " dropped"); }
        }

        private class TestRouter : Router<Scene>
        {
            /// <summary>
            /// Gives the test a public way to call RouteBack for a chosen scene.
            /// </summary>
            public bool Back(Scene scene) { return RouteBack(scene); }
        }

        [Fact]
        public void PushPausesBelowOnlyWhenAskedAndRouteBackResumesAndCallsOnLeave()
        {
            var log = new List<string>();
            var router = new TestRouter();
            var root = new Scene("root", log);
            router.SetScene(() => root);
            Assert.Equal(SceneState.Presented, root.sceneState);

            var alert = new Scene("alert", log);
            router.PushScene(() => alert, false, () => log.Add("alert left"));
            // The false flag kept the root presented under the alert.
            Assert.Equal(SceneState.Presented, root.sceneState);
            Assert.Same(alert, router.activeScene);
            var popup = new Scene("popup", log);
            router.PushScene(() => popup);
            Assert.Equal(SceneState.Paused, alert.sceneState);
            Assert.Equal(typeof(Scene), router.activeSceneType);

            log.Clear();
            Assert.True(router.Back(popup));
            // The top is dropped before the scene below resumes and is then focused.
            Assert.Equal(new[] { "popup dropped", "alert Resume", "alert Focused" }, log);
            Assert.True(router.Back(alert));
            Assert.Equal("alert left", log[log.Count - 1]);
            // The root has nothing below it, so going back from it is refused.
            Assert.False(router.Back(root));

            // A new root drops the old stack and calls the pending on-leave callbacks.
            router.PushScene(() => new Scene("pushed", log), true, () => log.Add("pushed left"));
            // The true flag paused the scene below, as the left-out flag did for the alert.
            Assert.Equal(SceneState.Paused, root.sceneState);
            log.Clear();
            router.SetScene(() => new Scene("home", log));
            Assert.Contains("root dropped", log);
            // The pushed scene was never left through back, so its callback runs now, as the last
            // entry after the old root was dropped.
            Assert.Equal("pushed left", log[log.Count - 1]);
            Assert.Equal("home", router.activeScene.name);
        }
    }
}

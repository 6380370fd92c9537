using System.Linq;
using Assets.game;
using Assets.game.app;
using Assets.game.logic.account;
using DraneTro.Localization;
using DraneTro.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game.Tests
{
    // Drives the game as the example does: GameLoop on a kept object, frames of 1/30 s, clicks on the
    // buttons the views hold, the Escape key for back. Each test starts from fresh storage.
    public abstract class GameTest : EngineTest
    {
        protected GameTest()
        {
            PlayerPrefs.DeleteAll();
            Localization.SetLocale("en");
            // The views an earlier game parked in UIViews' pool died with its scene; a new process would have none.
            foreach (var name in new[] { "m_pathes", "m_gameObjects" })
                ((System.Collections.IDictionary)typeof(Assets.game.scenes.UIViews).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        }

        protected static void StartGame(float seconds = 1)
        {
            var loop = new GameObject("GameLoop");
            Object.DontDestroyOnLoad(loop);
            loop.AddComponent<GameLoop>();
            Wait(seconds);
        }

        // A launch starts outside the menu scene, whatever an earlier test loaded; the first week bonus is closed.
        protected static void StartAtHome()
        {
            SceneManager.LoadSceneAsync("Boot");
            Wait(0.2f);
            StartGame();
            Back();
        }

        protected static IAppRouter router { get { return Locator.Resolve<IAppRouter>(); } }

        protected static IAccount account { get { return Locator.Resolve<IAccount>(); } }

        // The first active view of that type, or null.
        protected static T View<T>() where T : Component
        {
            return Object.FindObjectsOfType<T>().FirstOrDefault();
        }

        // The active object named after the view's field, under the view.
        protected static GameObject Child(Component view, string name)
        {
            return Find(view.transform, name);
        }

        private static GameObject Find(Transform parent, string name)
        {
            for (var i = 0; i < parent.childCount; i++)
            {
                var child = parent.GetChild(i);
                if (!child.gameObject.activeSelf) continue;
                if (child.name == name) return child.gameObject;
                var found = Find(child, name);
                if (found != null) return found;
            }
            return null;
        }

        protected static string Text(Component view, string name)
        {
            return Child(view, name).GetComponent<TMP_Text>().text;
        }

        // A tap as Unity's event system gives it: every click handler on the button's object, then a frame.
        protected static void Click(Component view, string name)
        {
            var target = Child(view, name);
            foreach (var handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(new PointerEventData());
            Wait(Frame);
        }

        protected static void Back()
        {
            Input.PressKey(KeyCode.Escape);
            Frames.Step(Frame);
            Input.ReleaseKey(KeyCode.Escape);
            Wait(Frame);
        }
    }
}

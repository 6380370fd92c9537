// The start: does Unity's part in text. It runs GameLoop on the engine stand-in, prints the active views
// after each command and reads the touches and keys from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.game.app;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Lists;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Example
{
    public static class Program
    {
        private const float FrameTime = 1f / 30f;
        private const string Usage = "commands: click N, type N TEXT, scroll N DISTANCE, back, wait SECONDS, quit";

        // The buttons, input fields and lists of the last screen, by number.
        private static readonly List<Behaviour> m_numbered = new List<Behaviour>();

        public static void Main()
        {
            var quit = false;
            Application.quitting += () => quit = true;
            // Unity keeps the boot object across scene loads.
            var loop = new GameObject("GameLoop");
            UnityEngine.Object.DontDestroyOnLoad(loop);
            loop.AddComponent<GameLoop>();
            Frames.Step(FrameTime);
            Print();
            Console.WriteLine(Usage);
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                if (!Run(words)) Console.WriteLine(Usage);
                else if (!quit) Print();
            }
            // Closing the app: the game's quitting handlers save its data.
            if (!quit) Application.Quit();
        }

        private static bool Run(string[] words)
        {
            var target = words.Length > 1 ? Numbered(words[1]) : null;
            float number;
            if (words[0] == "click" && words.Length == 2 && target is Button)
            {
                // As Unity's event system: every click handler on the object.
                var data = new PointerEventData { position = target.transform.position, pressPosition = target.transform.position };
                foreach (var handler in target.GetComponents<IPointerClickHandler>()) Safely(() => handler.OnPointerClick(data));
                Frames.Step(FrameTime);
            }
            else if (words[0] == "type" && target is TMP_InputField)
            {
                Safely(() => ((TMP_InputField)target).text = words.Length > 2 ? words[2] : "");
                Frames.Step(FrameTime);
            }
            else if (words[0] == "scroll" && target is ScrollListView && words.Length == 3
                     && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                // As Unity's ScrollRect: the drag moves the content, forward along the list, and the list hears of it.
                var list = (ScrollListView)target;
                var vertical = list.m_direction == ScrollListView.ScrollDirection.Vertical;
                list.scroll.content.anchoredPosition += vertical ? new Vector2(0f, number) : new Vector2(-number, 0f);
                list.scroll.onValueChanged.Invoke(new Vector2(list.scroll.horizontalNormalizedPosition, list.scroll.verticalNormalizedPosition));
                Frames.Step(FrameTime);
            }
            else if (words[0] == "back" && words.Length == 1)
            {
                Input.PressKey(KeyCode.Escape);
                Input.ReleaseKey(KeyCode.Escape);
                Frames.Step(FrameTime);
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number >= 0f)
            {
                for (var i = Math.Max(1, (int)Math.Round(number / FrameTime)); i > 0; i--) Frames.Step(FrameTime);
            }
            else return false;
            return true;
        }

        // An exception in an input event is logged and the program goes on, as in Unity.
        private static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static Behaviour Numbered(string word)
        {
            int number;
            return int.TryParse(word, out number) && number >= 1 && number <= m_numbered.Count ? m_numbered[number - 1] : null;
        }

        /// <summary>
        /// Lists the active views in scene order, each indented under the views it sits in, with their
        /// non-empty texts, toggles, images that show a sprite, and numbered lists, input fields and buttons.
        /// </summary>
        private static void Print()
        {
            m_numbered.Clear();
            Console.WriteLine("---- screen ----");
            foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<Behaviour>())
            {
                if (!behaviour.isActiveAndEnabled || OffScreen(behaviour.transform)) continue;
                var indent = new string(' ', 2 * Depth(behaviour.transform));
                var name = behaviour.gameObject.name;
                if (behaviour is IView)
                    Console.WriteLine(indent.Substring(2) + (behaviour is ScrollListView ? Number(behaviour) + " " : "") + behaviour.GetType().Name + ":");
                else if (behaviour is Button || behaviour is TMP_InputField)
                {
                    var field = behaviour as TMP_InputField;
                    var off = ((Selectable)behaviour).IsInteractable() ? "" : " (disabled)";
                    Console.WriteLine(indent + Number(behaviour) + " " + name + (field != null ? " \"" + field.text + "\"" : "") + off);
                }
                else if (behaviour is Image && ((Image)behaviour).sprite != null && ((Image)behaviour).sprite.name != "")
                    Console.WriteLine(indent + name + ": <" + ((Image)behaviour).sprite.name + ">");
                else if (behaviour is Toggle)
                    Console.WriteLine(indent + name + (((Toggle)behaviour).isOn ? " [x]" : " [ ]"));
                else
                {
                    var text = behaviour is TMP_Text ? ((TMP_Text)behaviour).text : behaviour is Text ? ((Text)behaviour).text : null;
                    if (!string.IsNullOrEmpty(text)) Console.WriteLine(indent + name + ": " + text.Replace("\n", " / "));
                }
            }
        }

        private static string Number(Behaviour behaviour)
        {
            m_numbered.Add(behaviour);
            return "[" + m_numbered.Count + "]";
        }

        // A scroll snap shows only its current page: an object on another page is off the screen, as is one
        // in a group faded out.
        private static bool OffScreen(Transform transform)
        {
            for (; transform != null; transform = transform.parent)
            {
                var group = transform.GetComponent<CanvasGroup>();
                if (group != null && group.alpha == 0f) return true;
                if (transform.parent == null) break;
                var snap = transform.parent.GetComponent<HorizontalScrollSnap>();
                if (snap != null && snap.transform.GetChild(snap.CurrentPage) != transform) return true;
            }
            return false;
        }

        // The views the object sits in, its own included.
        private static int Depth(Transform transform)
        {
            var depth = 0;
            for (; transform != null; transform = transform.parent)
                if (transform.GetComponent<IView>() != null) depth++;
            return depth;
        }
    }
}

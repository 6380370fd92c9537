using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DraneTro.Unity
{
    /// <summary>
    /// Runs work on the frame loop through one hidden runner kept across scene loads; it is made on
    /// first use and again if it was destroyed.
    /// </summary>
    public static class Engine
    {
        private static readonly Queue<Action> s_actions = new Queue<Action>();
        private static Runner s_runner;

        /// <summary>
        /// Queues the action for the runner's next Update; the queue may be filled from any thread.
        /// </summary>
        public static void RunOnGameThread(Action action)
        {
            lock (s_actions) s_actions.Enqueue(action);
            EnsureRunner();
        }

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            return EnsureRunner().StartCoroutine(routine);
        }

        private static Runner EnsureRunner()
        {
            if (s_runner == null)
            {
                var go = new GameObject("Engine");
                Object.DontDestroyOnLoad(go);
                s_runner = go.AddComponent<Runner>();
            }
            return s_runner;
        }

        private sealed class Runner : MonoBehaviour
        {
            private void Update()
            {
                while (true)
                {
                    Action action;
                    lock (s_actions)
                    {
                        if (s_actions.Count == 0) return;
                        action = s_actions.Dequeue();
                    }
                    action();
                }
            }
        }
    }
}

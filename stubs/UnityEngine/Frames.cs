// Stand-in for Unity's player loop: Frames.Step runs one frame; Time holds the clock it advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Frames
    {
        // The scene: live root objects. Loaded prefabs are in no scene.
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> m_callbacks = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Advances Time, then runs Start, FixedUpdate, Update, coroutines, LateUpdate and the
        /// end-of-frame coroutines. Components made during the frame get their first calls next frame.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            behaviours.RemoveAll(b => b.m_destroyed);
            coroutines.RemoveAll(c => c.m_finished);
            var current = behaviours.ToArray();
            foreach (var behaviour in current) Start(behaviour);
            Run(current, "FixedUpdate");
            Physics.Step();
            Run(current, "Update");
            ParticleSystem.Step(Time.deltaTime);
            foreach (var coroutine in coroutines.ToArray())
                if (coroutine.ready) coroutine.Resume();
            Run(current, "LateUpdate");
            foreach (var coroutine in coroutines.ToArray())
                if (!coroutine.m_finished && coroutine.m_wait is WaitForEndOfFrame) coroutine.Resume();
        }

        private static void Run(Behaviour[] list, string callback)
        {
            foreach (var behaviour in list)
            {
                if (behaviour.m_destroyed || !behaviour.isActiveAndEnabled) continue;
                Start(behaviour);
                Call(behaviour, callback);
            }
        }

        private static void Start(Behaviour behaviour)
        {
            if (behaviour.m_started || behaviour.m_destroyed || !behaviour.isActiveAndEnabled) return;
            behaviour.m_started = true;
            var routine = Call(behaviour, "Start") as IEnumerator;
            if (routine != null) ((MonoBehaviour)behaviour).StartCoroutine(routine);
        }

        /// <summary>
        /// Calls the method of that name that takes the given arguments, private or inherited; an exception is logged.
        /// </summary>
        internal static object Call(Object target, string callback, params object[] args)
        {
            var key = (target.GetType(), callback);
            MethodInfo method;
            if (!m_callbacks.TryGetValue(key, out method)) m_callbacks.Add(key, method = Find(key.Item1, callback, Type.GetTypeArray(args)));
            if (method == null) return null;
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string name, Type[] parameters)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; type != null; type = type.BaseType)
            {
                var method = type.GetMethod(name, flags, null, parameters, null);
                if (method != null) return method;
            }
            return null;
        }
    }

    public static class Time
    {
        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        // Frames are simulated at the steps given, so there is no jitter to smooth.
        public static float smoothDeltaTime { get { return deltaTime; } }
        // Frames are simulated, so real time is the sum of the frames' unscaled steps.
        public static float realtimeSinceStartup { get { return unscaledTime; } }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step;
            time += deltaTime;
        }
    }
}

// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the per-component lifecycle and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public bool CompareTag(string tag) { return m_gameObject.tag == tag; }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }

        internal override void DestroyNow()
        {
            m_gameObject.m_components.Remove(this);
            OnDestroyed();
        }

        internal virtual void OnDestroyed()
        {
            m_destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_onEnabled;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (!m_awoken) return;
                if (value) Activate(); else Disable();
            }
        }

        public bool isActiveAndEnabled { get { return m_onEnabled; } }

        internal void Activate()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Frames.Call(this, "Awake");
            }
            if (m_enabled && !m_onEnabled && !m_destroyed && gameObject.activeInHierarchy)
            {
                m_onEnabled = true;
                Frames.Call(this, "OnEnable");
            }
        }

        private void Disable()
        {
            if (!m_onEnabled) return;
            m_onEnabled = false;
            Frames.Call(this, "OnDisable");
        }

        internal virtual void Deactivate()
        {
            Disable();
        }

        internal override void OnDestroyed()
        {
            Deactivate();
            if (m_awoken) Frames.Call(this, "OnDestroy");
            base.OnDestroyed();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Runs the routine up to its first yield now; the frames resume it. Fails on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            m_coroutines.Add(coroutine);
            Frames.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        /// <summary>
        /// Only the Coroutine form; Unity's MonoBehaviour also stops a routine by its IEnumerator
        /// or method name.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in m_coroutines.ToArray()) coroutine.Stop();
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            StopAllCoroutines();
        }
    }
}

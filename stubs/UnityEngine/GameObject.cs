// Stand-in for UnityEngine.GameObject: components, the active flags and the lifecycle they drive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private readonly RectTransform m_transform;
        private bool m_activeSelf = true;
        // A root marked as an asset (a loaded prefab, a copy being built) is never active in the hierarchy.
        internal bool m_asset;
        internal bool m_dontDestroyOnLoad;

        public GameObject(string name) : this(name, false)
        {
            Frames.roots.Add(this);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            // Unity gives a new GameObject a plain Transform and uses a RectTransform only for UI
            // objects; this stub always attaches a RectTransform, so every GameObject built here
            // has one.
            m_transform = Attach(new RectTransform());
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, whose tag setter throws for a tag
        /// that is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (m_transform.m_parent is null ? !m_asset : m_transform.m_parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            var was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) SetActiveInHierarchy(!was);
        }

        /// <summary>
        /// Runs Awake (once) and OnEnable, or OnDisable, for each component, then down the active children.
        /// </summary>
        internal void SetActiveInHierarchy(bool active)
        {
            foreach (var component in m_components.ToArray())
            {
                if (activeInHierarchy != active) return;
                var behaviour = component as Behaviour;
                if (behaviour is null || behaviour.m_destroyed) continue;
                if (active) behaviour.Activate(); else behaviour.Deactivate();
            }
            foreach (var child in m_transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf) child.gameObject.SetActiveInHierarchy(active);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            var component = Attach((Component)Activator.CreateInstance(componentType, true));
            if (activeInHierarchy) (component as Behaviour)?.Activate();
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.m_gameObject = this;
            m_components.Add(component);
            if (component is Behaviour behaviour) Frames.behaviours.Add(behaviour);
            return component;
        }

        internal void AddChild(GameObject child)
        {
            child.m_asset = false;
            child.m_transform.m_parent = m_transform;
            m_transform.m_children.Add(child.m_transform);
        }

        public T GetComponent<T>()
        {
            foreach (var component in m_components)
                if (component is T found) return found;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!m_activeSelf) return default(T);
            var found = GetComponent<T>();
            for (var i = 0; found == null && i < m_transform.m_children.Count; i++)
                found = m_transform.m_children[i].gameObject.GetComponentInChildren<T>();
            return found;
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, true) { m_activeSelf = m_activeSelf, tag = tag };
            map.Add(this, copy);
            map.Add(m_transform, copy.m_transform);
            foreach (var component in m_components)
                if (!(component is Transform)) map.Add(component, copy.Attach((Component)Activator.CreateInstance(component.GetType(), true)));
            foreach (var child in m_transform.m_children) copy.AddChild(child.gameObject.CloneTree(map));
            return copy;
        }

        internal override void DestroyNow()
        {
            if (activeInHierarchy)
            {
                m_activeSelf = false;
                SetActiveInHierarchy(false);
            }
            m_transform.Detach();
            DestroyTree();
        }

        private void DestroyTree()
        {
            foreach (var component in m_components.ToArray()) component.OnDestroyed();
            foreach (var child in m_transform.m_children.ToArray()) child.gameObject.DestroyTree();
            m_destroyed = true;
        }
    }
}

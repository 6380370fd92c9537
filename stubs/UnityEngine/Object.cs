// Stand-in for UnityEngine.Object: names, the destroyed-equals-null rule, Instantiate, Destroy and lookups.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = "";
        internal bool m_destroyed;

        public string name
        {
            get { return this is Component component ? component.gameObject.name : m_name; }
            set { if (this is Component component) component.gameObject.name = value; else m_name = value; }
        }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { var o = other as Object; return (!(o is null) || other == null) && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        private static bool IsNull(Object o) { return o is null || o.m_destroyed; }

        /// <summary>
        /// Unity delays Destroy until after the current frame's update loop, so the object still
        /// works until then; this stub destroys at once, just as its DestroyImmediate does.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj) obj.DestroyNow();
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        internal virtual void DestroyNow()
        {
            m_destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity only logs a warning when given a GameObject that is not a root, or a component
            // on one; this stub walks up to the root and flags that instead.
            var transform = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (!(transform.m_parent is null)) transform = transform.m_parent;
            transform.gameObject.m_dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        /// <summary>
        /// Copies the whole GameObject of the original; references inside the copied hierarchy point
        /// at the copies. The copy runs Awake and OnEnable when it ends up active.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Instantiate(original, parent, worldPositionStays, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        /// <summary>
        /// The copy is at that world position and rotation, under the parent if one is given, before its Awake runs.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Instantiate(original, parent, true, transform =>
            {
                transform.position = position;
                transform.rotation = rotation;
            });
        }

        private static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, System.Action<Transform> place) where T : Object
        {
            // Unity can clone any Object, such as a ScriptableObject; here an original that is
            // neither a GameObject nor a Component makes this cast throw InvalidCastException.
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.CloneTree(map);
            foreach (var pair in map)
                if (pair.Key is Component) Serialization.Copy(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            var transform = copy.transform;
            if (parent == null || worldPositionStays)
            {
                transform.localPosition = source.transform.position;
                transform.localScale = source.transform.lossyScale;
                transform.localRotation = source.transform.rotation;
            }
            copy.m_asset = false;
            Frames.roots.Add(copy);
            if (parent != null) transform.SetParent(parent, worldPositionStays);
            if (place != null) place(transform);
            if (copy.activeInHierarchy) copy.SetActiveInHierarchy(true);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var root in Frames.roots.ToArray())
            {
                var found = root.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var root in Frames.roots.ToArray()) Collect(root.transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform transform, List<T> found)
        {
            if (!transform.gameObject.activeSelf) return;
            found.AddRange(transform.gameObject.GetComponents<T>());
            for (var i = 0; i < transform.childCount; i++) Collect(transform.GetChild(i), found);
        }
    }
}

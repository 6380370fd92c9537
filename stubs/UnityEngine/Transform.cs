// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, positions and the UI layout rectangle.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        // Every transform here is a RectTransform: the anchored position is stored, the local position derived.
        [SerializeField] internal Vector2 m_anchoredPosition;
        [SerializeField] private float m_z;
        [SerializeField] private Vector3 m_localScale = Vector3.one;
        [SerializeField] private Quaternion m_localRotation = Quaternion.identity;

        internal Transform()
        {
        }

        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }

        public void SetAsLastSibling()
        {
            if (!(m_parent is null)) { m_parent.m_children.Remove(this); m_parent.m_children.Add(this); }
            else if (Frames.roots.Remove(gameObject)) Frames.roots.Add(gameObject);
        }

        public Vector3 localPosition
        {
            get { var p = m_anchoredPosition + AnchorOffset(); return new Vector3(p.x, p.y, m_z); }
            set { m_anchoredPosition = (Vector2)value - AnchorOffset(); m_z = value.z; }
        }

        // Rotation is stored only; positions ignore it.
        public Vector3 position
        {
            get { return m_parent is null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set { localPosition = m_parent is null ? value : Divide(value - m_parent.position, m_parent.lossyScale); }
        }

        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 lossyScale { get { return m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }

        public Quaternion rotation
        {
            get { return m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        // Turns about the axis in local space, as Unity's default Space.Self does.
        public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }
        public void Rotate(Vector3 eulers) { m_localRotation = m_localRotation * Quaternion.Euler(eulers); }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(m_parent, parent)) return;
            var go = gameObject;
            var was = go.activeInHierarchy;
            var position = this.position;
            var scale = lossyScale;
            var rotation = this.rotation;
            Detach();
            if (parent is null) Frames.roots.Add(go);
            else
            {
                m_parent = parent;
                parent.m_children.Add(this);
            }
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
                m_localScale = parent is null ? scale : Divide(scale, parent.lossyScale);
            }
            if (was != go.activeInHierarchy) go.SetActiveInHierarchy(!was);
        }

        internal void Detach()
        {
            if (m_parent is null) Frames.roots.Remove(gameObject);
            else m_parent.m_children.Remove(this);
            m_parent = null;
        }

        internal virtual Vector2 AnchorOffset()
        {
            return Vector2.zero;
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin { get { return m_anchorMin; } set { m_anchorMin = value; } }
        public Vector2 anchorMax { get { return m_anchorMax; } set { m_anchorMax = value; } }
        /// <summary>
        /// pivot has no setter in this stub, unlike Unity's RectTransform, where it can be set.
        /// </summary>
        public Vector2 pivot { get { return m_pivot; } }
        public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }
        public Vector2 anchoredPosition { get { return m_anchoredPosition; } set { m_anchoredPosition = value; } }

        /// <summary>
        /// Size is sizeDelta plus the anchors' share of the parent's size; the pivot sits at (0, 0).
        /// </summary>
        public Rect rect
        {
            get
            {
                var parent = m_parent as RectTransform;
                var size = m_sizeDelta + Vector2.Scale(m_anchorMax - m_anchorMin, parent is null ? Vector2.zero : parent.rect.size);
                return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
            }
        }

        // The point of the parent's rect that the anchored position is measured from.
        internal override Vector2 AnchorOffset()
        {
            var parent = m_parent as RectTransform;
            if (parent is null) return Vector2.zero;
            var area = parent.rect;
            var anchor = m_anchorMin + Vector2.Scale(m_anchorMax - m_anchorMin, m_pivot);
            return new Vector2(area.x + area.width * anchor.x, area.y + area.height * anchor.y);
        }
    }
}

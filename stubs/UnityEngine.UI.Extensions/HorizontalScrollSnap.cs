// Stand-in for Unity UI Extensions' HorizontalScrollSnap: the pages are its children, the current page a number; nothing scrolls.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : UIBehaviour
    {
        [Serializable]
        public class SelectionPageChangedEvent : UnityEvent<int>
        {
        }

        [SerializeField] private SelectionPageChangedEvent m_OnSelectionPageChangedEvent = new SelectionPageChangedEvent();
        private int m_currentPage;
        private bool m_pageChanged;

        public SelectionPageChangedEvent OnSelectionPageChangedEvent { get { return m_OnSelectionPageChangedEvent; } }
        public int CurrentPage { get { return m_currentPage; } }

        public void AddChild(GameObject page)
        {
            page.transform.SetParent(transform, false);
        }

        // Nothing is laid out, so there is nothing to update.
        public void UpdateLayout()
        {
        }

        /// <summary>
        /// An index with no page is ignored; otherwise the page becomes current at once, and the event is raised
        /// on the next frame, when the scroll has come to rest.
        /// </summary>
        public void GoToScreen(int screenIndex, bool pagination = false)
        {
            if (screenIndex < 0 || screenIndex >= transform.childCount) return;
            m_currentPage = screenIndex;
            m_pageChanged = true;
        }

        private void Update()
        {
            if (!m_pageChanged) return;
            m_pageChanged = false;
            m_OnSelectionPageChangedEvent.Invoke(m_currentPage);
        }
    }
}

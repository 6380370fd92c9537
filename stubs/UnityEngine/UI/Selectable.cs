// Stand-in for UnityEngine.UI's Selectable, Button, Toggle, Slider and ScrollRect: state and events, nothing drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Image m_TargetGraphic;
        [SerializeField] private SpriteState m_SpriteState;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Image image { get { return m_TargetGraphic; } }
        public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; } }

        public virtual bool IsInteractable()
        {
            // Only the flag is read here, while Unity's Selectable also returns false when a
            // parent CanvasGroup blocks interaction.
            return m_Interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The pointer button is not checked here, while Unity's Button ignores every click but
            // the left button.
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    [Serializable]
    public struct SpriteState
    {
        [SerializeField] private Sprite m_PressedSprite;

        public Sprite pressedSprite { get { return m_PressedSprite; } set { m_PressedSprite = value; } }
    }

    public class Toggle : Selectable
    {
        [SerializeField] private bool m_IsOn;

        /// <summary>
        /// Setting isOn only stores the flag here, while Unity's Toggle also fires onValueChanged
        /// and updates its toggle group.
        /// </summary>
        public bool isOn { get { return m_IsOn; } set { m_IsOn = value; } }
    }

    // The value is stored as given: a blank prefab cannot carry the range a real one sets.
    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        public float value { get { return m_Value; } set { m_Value = value; } }
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        // Nothing is laid out, so the position is kept as a value; the content does not move.
        private Vector2 m_normalizedPosition = new Vector2(0f, 1f);

        public RectTransform content { get { return m_Content; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } }

        public float horizontalNormalizedPosition
        {
            get { return m_normalizedPosition.x; }
            set { m_normalizedPosition.x = value; m_OnValueChanged.Invoke(m_normalizedPosition); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_normalizedPosition.y; }
            set { m_normalizedPosition.y = value; m_OnValueChanged.Invoke(m_normalizedPosition); }
        }
    }
}

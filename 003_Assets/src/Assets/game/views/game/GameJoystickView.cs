/*
 * Drives an on-screen joystick: a press moves the background ring to the touch point, a drag moves
 * the stick inside it, and each drag sends a direction to the model's onMove. Releasing the
 * pointer snaps both back and sends a zero vector. Awake caches every size the later math needs,
 * so the rect sizes are read once. All three pointer handlers do nothing while the view is
 * inactive or has no model.
 */
using DraneTro.Arch.View;
using DraneTro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DraneTro.Localization;
using DraneTro.Async;
using DraneTro.Tweens;
using System;
using UnityEngine.EventSystems;

namespace Assets.game.views.game
{
	public sealed class GameJoystickView : UIView<IGameJoystickViewModel>, IGameJoystickView, IDragHandler, IPointerUpHandler , IPointerDownHandler
	{

		[SerializeField]
		private bool m_movable = true;

		[SerializeField, Range(0,1)]
		private float m_joystickOverflow = 0.2f;

		[SerializeField, NotNull]
		private RectTransform joystickArea = null;

		[SerializeField, NotNull]
		private Image joystickBG = null;

		[SerializeField,NotNull]
		private Image joystick = null;

		[SerializeField]
		Vector2 m_areaOffset = Vector2.one * 10;
		

		private RectTransform m_joystickRect;
		private RectTransform m_stickRect;
		private Vector2 m_joystickInitialPoint;
		private Vector2 m_areaSize;
		private Vector2 m_backSize;
		private Vector2 m_stickAreaSize;
		private Vector2 m_inverseStickAreaSize;

		protected override void Awake()
		{
			base.Awake();

			m_joystickRect = joystickBG.rectTransform;
			m_stickRect = joystick.rectTransform;
			m_joystickInitialPoint = m_joystickRect.anchoredPosition;
			m_areaSize = joystickArea.rect.size;
			m_backSize = m_joystickRect.rect.size;
			// Travel area for the stick center. With a 200 background, an 80 stick and overflow
			// 0.2, it is 200 - 64 = 136. A larger overflow lets the stick poke further past the
			// ring.
			m_stickAreaSize = m_joystickRect.rect.size - m_stickRect.rect.size * (1 - m_joystickOverflow);
			m_inverseStickAreaSize = new Vector2(1.0f / m_stickAreaSize.x, 1.0f / m_stickAreaSize.y);
			
		}

		protected override void OnDisable()
		{
			m_joystickRect.anchoredPosition = m_joystickInitialPoint;
		}

		public void SetVisible(bool visible)
		{
			if (visible != gameObject.activeSelf)
				gameObject.SetActive(visible);
		}

		void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
		{
			if (!isActiveAndEnabled || model == null)
				return;

			Vector2 pos;

			// Only when m_movable is set and the press lands inside joystickArea does the
			// background jump to the touch point.
			if (m_movable && RectTransformUtility.ScreenPointToLocalPointInRectangle(joystickArea, eventData.pressPosition, eventData.pressEventCamera, out pos))
			{
				Vector2 dif = pos - m_stickRect.anchoredPosition;
				Vector2 backSize = m_backSize * 0.5f + m_areaOffset;
				Vector2 areaSize = m_areaSize - backSize;

				// The negated clamp keeps x within [-areaSize.x, -backSize.x], while y stays
				// within [backSize.y, areaSize.y]. With a 200 background, offset 10 and a 600
				// area, x ends in [-490, -110].
				dif.x = -Mathf.Clamp(-dif.x, backSize.x, areaSize.x);
				dif.y = Mathf.Clamp(dif.y, backSize.y, areaSize.y);

				m_joystickRect.anchoredPosition = dif;
			}
		}

		void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
		{
			if (!isActiveAndEnabled || model == null)
				return;

			// The background is restored to its position from Awake and the stick is centered. The
			// zero move tells the model input has stopped.
			m_joystickRect.anchoredPosition = m_joystickInitialPoint;
			m_stickRect.anchoredPosition = Vector2.zero;
			model.onMove.TryInvoke(Vector2.zero);
		}

		void IDragHandler.OnDrag(PointerEventData eventData)
		{
			if (!isActiveAndEnabled || model == null)
				return;

			Vector2 pos;

			
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_joystickRect, eventData.position, eventData.pressEventCamera, out pos))
			{
				// Maps the local point to about -1..1 at the edge of the travel area. A point at
				// (34,0) with area 136 gives 0.5.
				var position = Vector2.Scale(pos, m_inverseStickAreaSize) * 2;
				// The length is clamped to 0.3..1 and the direction is kept, so (0.1,0) becomes
				// (0.3,0). A zero vector stays zero.
				position = (position.normalized * Mathf.Clamp(position.magnitude, 0.3f, 1));

				// Converts back to local units, so 0.5 puts the stick at 34.
				m_stickRect.anchoredPosition = Vector2.Scale(position, m_stickAreaSize) * 0.5f;
				model.onMove.TryInvoke(new Vector3(position.x, position.y));
			}
		}

	}
}

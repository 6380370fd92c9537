/*
 * Swaps a button's normal and pressed sprites for an inspector-set pair and later restores the
 * originals. The stored flag makes a repeated call with the same value do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.roulette
{
	public sealed class RouletteAdButtonSpriteSwap : MonoBehaviour
	{
		public Button m_button;
		public Sprite m_normal;
		public Sprite m_pressed;

		private bool m_state;
		private Sprite m_defaultNormal;
		private Sprite m_defaultPressed;

		public void Swap(bool state)
		{
			// Without this guard, a second Swap(true) would save the replacement sprites as the
			// defaults and lose the originals. Swap(false) before any Swap(true) also stops here.
			if (state == m_state) return;
			
			m_state = state;

			// запоминаем дефолтные состояния и заменяем на им же переданны е
			if (state)
			{
				m_defaultNormal = m_button.image.sprite;
				m_defaultPressed = m_button.spriteState.pressedSprite;
				
				m_button.image.sprite = m_normal;
				var spriteState = m_button.spriteState;
				spriteState.pressedSprite = m_pressed;
				m_button.spriteState = spriteState;
			}
			// возвращаем дефолтные состояния
			else
			{
				m_button.image.sprite = m_defaultNormal;
				var spriteState = m_button.spriteState;
				spriteState.pressedSprite = m_defaultPressed;
				m_button.spriteState = spriteState;
			}
		}
	}
}

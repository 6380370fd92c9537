/*
 * Renders one roller cell and lets the roller place it vertically through position. Its type
 * chooses between item art on a rarity background and a currency icon with an amount.
 */
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.roulette
{
	public sealed class RouletteRollerItemView : UIView<IRouletteRollerItemModel>
	{
		public TMPro.TMP_Text m_amountText = null!;
		public Image m_knifeImage = null!;
		public Image m_goldImage = null!;
		public Image m_ticketImage = null!;
		public ImageSet m_backgroundImageSet = null!;

		public float position
		{
			get => rectTransform.anchoredPosition.y;
			// Setting position also zeroes the x coordinate, so cells stay in one column.
			set => rectTransform.anchoredPosition = Vector2.up * value;
		}

		public float height => rectTransform.sizeDelta.y;

		protected override void Render()
		{
			base.Render();

			var type = model.type.value;

			var isKnife = type is "knife" or "character" or "box";
			var isGold = type == "gold";
			var isTicket = type == "ticket";
			var isCurrency = isGold || isTicket;

			m_knifeImage.gameObject.SetActive(isKnife);
			m_amountText.gameObject.SetActive(isCurrency);
			m_goldImage.gameObject.SetActive(isGold);
			m_ticketImage.gameObject.SetActive(isTicket);

			// A type outside these five hides all four objects and leaves the background and
			// sprite from the previous model in place.
			if (isKnife)
			{
				m_backgroundImageSet.SetImage(model.itemRarity.value);
				m_knifeImage.sprite = model.itemSprite.value;
			}
			else if (isCurrency)
			{
				m_backgroundImageSet.SetImage("default");
				m_amountText.text = model.amount.value;
			}
		}
	}
}

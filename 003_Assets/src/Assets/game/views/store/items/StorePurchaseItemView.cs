/*
 * Store purchase cell showing the model's amount and price strings. The buy button calls the
 * model's Buy, and the list size is the cell's current rect size.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
	public class StorePurchaseItemView : KeyedUIView<IStorePurchaseModel>
	{
		[Header("Texts"), SerializeField, NotNull]
		private TMP_Text m_amountText = null!;
		[SerializeField, NotNull]
		private TMP_Text m_priceText = null!;

		[Header("Buttons"), SerializeField, NotNull]
		private Button m_buyButton = null!;

		protected override void Awake()
		{
			base.Awake();
			// The lambda reads model at click time, so a reused cell buys its current item.
			m_buyButton.onClick.AddListener(() => model.Buy());
		}

		protected override void Render()
		{
			base.Render();

			m_amountText.text = model.amount;
			m_priceText.text = model.price;
		}

		public override Vector2 CalcSize(IStorePurchaseModel model) => rectTransform.rect.size;
	}
}

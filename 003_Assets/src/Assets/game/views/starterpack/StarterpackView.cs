/*
 * Shows the starter pack price from the model's atom. A click on the buy button calls the model's
 * onBuy action through TryInvoke.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.starterpack
{
	public class StarterpackView : UIAnimatedView<IStarterpackViewModel>
	{
		public Button m_buyButton = null!;
		public TMP_Text m_priceText = null!;

		protected override void Awake()
		{
			base.Awake();
			m_buyButton.onClick.AddListener(() => model.onBuy.TryInvoke());
		}

		protected override void Render()
		{
			base.Render();
			m_priceText.text = model.price.value;
		}
	}
}

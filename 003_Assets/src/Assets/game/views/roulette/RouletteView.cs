/*
 * Binds the roulette screen. Render pushes the roller model, fee texts, button states and the ad
 * sprite swap. The two play buttons forward their clicks to the model.
 */
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.roulette
{
	public sealed class RouletteView : UIView<IRouletteModel>
	{
		public RouletteRollerView m_roller = null!;
		public TMPro.TMP_Text m_ticketFeeText = null!;
		public TMPro.TMP_Text m_goldFeeText = null!;
		public Button m_playTicketButton = null!;
		public Button m_playGoldButton = null!;
		public RouletteAdButtonSpriteSwap m_adButtonSpriteSwap = null!;

		protected override void Awake()
		{
			base.Awake();
			
			// Listeners are added once in Awake, and the handlers read model at click time.
			m_playTicketButton.onClick.AddListener(OnPlayTicketClick);
			m_playGoldButton.onClick.AddListener(OnPlayGoldClick);
		}

		protected override void Render()
		{
			base.Render();

			m_roller.model = model.roller;
			
			m_goldFeeText.text = model.goldFee.value;
			m_ticketFeeText.text = model.ticketFee.value;

			m_playGoldButton.interactable = model.goldRollInteractable.value;
			m_playTicketButton.interactable = model.ticketRollInteractable.value;
			
			m_adButtonSpriteSwap.Swap(model.canAdsRoll.value);
		}

		private void OnPlayTicketClick()
		{
			model.OnTicketPlay();
		}
		
		private void OnPlayGoldClick()
		{
			model.OnGoldPlay();
		}
	}
}

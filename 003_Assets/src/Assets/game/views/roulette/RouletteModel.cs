/*
 * Holds the roulette screen's atoms and callbacks, which its owner fills. The view reads the atoms
 * and, on button clicks, calls OnGoldPlay or OnTicketPlay, which pass through TryInvoke to the
 * assigned actions.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.roulette
{
	public class RouletteModel : IRouletteModel
	{
		public IAtom<bool> canAdsRoll { get; set; }
		public IAtom<string> goldFee { get; set; }
		public IAtom<bool> goldRollInteractable { get; set; }
		public IRouletteRollerModel roller { get; set; }
		public IAtom<string> ticketFee { get; set; }
		public IAtom<bool> ticketRollInteractable { get; set; }
		public Action onGoldPlay { get; set; }
		public Action onTicketPlay { get; set; }

		public void OnGoldPlay()
		{
			onGoldPlay.TryInvoke();
		}

		public void OnTicketPlay()
		{
			onTicketPlay.TryInvoke();
		}
	}
}

using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.roulette
{
	public interface IRouletteModel
	{
		IAtom<bool> canAdsRoll { get; }
		IAtom<string> goldFee { get; }
		IAtom<bool> goldRollInteractable { get; }
		IRouletteRollerModel roller { get; }
		IAtom<string> ticketFee { get; }
		IAtom<bool> ticketRollInteractable { get; }
		void OnGoldPlay();
		void OnTicketPlay();
	}

	/// <summary>
	/// roll asks the strip to spin; the tile the strip shows at its winning rotation is
	/// GetLastWinnedItem, the others come from GetRandomItem and go back through ReuseModel.
	/// </summary>
	public interface IRouletteRollerModel
	{
		event Action roll;
		IRouletteRollerItemModel GetRandomItem();
		IRouletteRollerItemModel GetLastWinnedItem();
		void ReuseModel(IRouletteRollerItemModel model);
		void OnRollBegin();
		void OnRollEnd();
	}

	/// <summary>
	/// type is knife, character, box, gold or ticket.
	/// </summary>
	public interface IRouletteRollerItemModel
	{
		IAtom<string> type { get; }
		IAtom<string> amount { get; }
		IAtom<string> itemRarity { get; }
		IAtom<Sprite> itemSprite { get; }
	}
}

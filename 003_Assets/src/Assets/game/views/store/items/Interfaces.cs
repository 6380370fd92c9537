/*
 * Store grid tile models, each keyed: an action button, a bonus with its time and ready flag, a
 * no-ads tile, purchases and a starter pack. The no-ads and starter pack tiles also carry
 * visibility, and the values are plain properties, not IAtom.
 */
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;

namespace Assets.game.views.store.items
{
	public interface IActionButtonModel : IHasKey
	{
		ITextButton action { get; }
		StoreActionType type { get; }
	}

	public interface IStoreBonusModel : IHasKey
	{
		string time { get; }
		bool isReady { get; }
		void Open();
	}

	public interface IStoreNoAdsModel : IHasKey, IHasVisibility
	{
	}

	/// <summary>
	/// type picks the tile template.
	/// </summary>
	public interface IStorePurchaseModel : IHasKey
	{
		string amount { get; }
		string price { get; }
		int type { get; }
		void Buy();
	}

	public interface IStoreStarterpackModel : IHasKey, IHasVisibility
	{
		string price { get; }
		string timeLeft { get; }
		void Buy();
	}

	public enum StoreActionType
	{
		DEV_Button
	}
}

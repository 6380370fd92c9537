/*
 * Store cell that only reports its current rect size to the list.
 */
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.store.items
{
	public class StoreNoAdsItemView : KeyedUIView<IStoreNoAdsModel>
	{
		public override Vector2 CalcSize(IStoreNoAdsModel model) =>
			rectTransform.rect.size;
	}
}

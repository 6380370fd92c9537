/*
 * Lays out a set's items in three item slots and one reward slot through a pooled keyed mapper.
 * The mapper is built on the first model and reused afterwards. A factory picks the prefab by
 * model type, and Render re-parents each rendered view to its slot in order.
 */
using Assets.game.views.collection;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Mappers;
using UnityEngine;

namespace Assets.game.views.sets
{
	public class ThreeItemSetView : UIView<ISetsPanelViewModel>
	{
		[SerializeField]
		private Transform firstItemParent;
		
		[SerializeField]
		private Transform secondItemParent;
		
		[SerializeField]
		private Transform thirdItemParent;
		
		[SerializeField]
		private Transform rewardParent;
		
		[SerializeField]
		private CollectionKnifeView itenPrefab;
		
		[SerializeField]
		private CollectionBonusView bonusPrefab;
		
		[SerializeField]
		private CollectionCurrencyView currencyPrefab;

		private PooledKeyedViewMapper itemViews;

		protected override void DidModelSet()
		{
			base.DidModelSet();
			byte index = 0;
			// Cycles through the four slots with the captured index: successive calls return
			// first, second, third, reward, then first again.
			System.Func<Transform> parentSelector = () =>
			{
				Transform res = null;
				
				switch (index)
				{
					case 0: res = firstItemParent; break;
					case 1: res = secondItemParent; break;
					case 2: res = thirdItemParent; break;
					case 3: res = rewardParent; break;
				}

				index++;
				if (index == 4)
				{
					index = 0;
				}

				return res;
			};
			
			System.Func<IHasKey, IView<IHasKey>> itemViewFactory = model =>
			{
				switch (model)
				{
					case ICollectionKnifeViewModel _: return itenPrefab;
					case ICollectionBonusViewModel _: return bonusPrefab;
					case ICollectionCurrencyViewModel _: return currencyPrefab;
				}

				// A model matching none of the three types throws here.
				throw new System.ArgumentNullException();
			};
			
			// Only the first DidModelSet builds the mapper, so its selector and factory keep the
			// closures from that call.
			if (itemViews == null)
			{
				itemViews = new PooledKeyedViewMapper(itemViewFactory, parentSelector, false);
			}
		}

		protected override void Render()
		{
			base.Render();
			// A view is parented when made, so each render moves every view to the slot of its index.
			var slots = new[] { firstItemParent, secondItemParent, thirdItemParent, rewardParent };
			var index = 0;
			itemViews.Render(model.items.value, (view, _) =>
			{
				var viewRect = view.rectTransform;
				// With five items, the fifth view goes to the first slot, since 4 % 4 = 0.
				viewRect.SetParent(slots[index++ % slots.Length], false);
				viewRect.anchorMin = viewRect.anchorMax = new Vector2Int(0, 1);
			});
		}

		public float GetSizeVertical()
		{
			return rectTransform.rect.size.y;
		}
	}
}

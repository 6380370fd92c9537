/*
 * Lays out a collection's item views in left-to-right rows that wrap at the container's inner
 * width, aligned left, right or centred, then sets the container's height to fit. CalcSize applies
 * the same greedy wrapping to measure without rendering. Item sizes come from the views that
 * ViewLoader.Load returns for each item.
 */
using UnityEngine;
using DraneTro.Arch.Flux;
using DraneTro.Arch.View.Mappers;
using DraneTro.Arch.View.Resolvers;

namespace DraneTro.Arch.View.Grids
{
	public class GridView : UIView<ICollectionViewModel>
	{
		public RectOffset m_offset;
		public Vector2 m_space;
		public HorizontalAlignment m_horizontalAlignment;

		private PooledKeyedViewMapper m_viewMapper;

		protected override void DidModelSet()
		{
			base.DidModelSet();
			if (m_viewMapper == null)
			{
				// Created once, on the first model; the factory reads model at each call, so the
				// resolvers of later models are used.
				m_viewMapper = new PooledKeyedViewMapper(
					it => ResolveItemView(model, it), rectTransform, worldPositionStays:false
				);
			}
		}

		protected override void Render()
		{
			base.Render();

			var items = model.items;
			int maxWidth = (int)rectTransform.rect.size.x - m_offset.horizontal;
			int startIndex = 0;
			float x = 0;
			float y = m_offset.top;
			float? height = null;
			
			m_viewMapper.Render(items, (itemView, itemModel) =>
			{
				var itemSize = CalcItemSize(this.model, itemModel);
				
				// A new row begins at the first item or when this item would cross the right edge.
				if (!height.HasValue || x + itemSize.x > maxWidth + m_offset.left)
				{
					float maxItemHeight = itemSize.y;
					float aggregatedItemWidth = itemSize.x;
					// Looks ahead from the current item to find how many items fit in this row,
					// giving the row's width for alignment and its height; startIndex assumes the
					// mapper visits items in array order.
					for (int v = startIndex + 1; v < items.Length; v++)
					{
						var nextItemModel = items[v];
						var nextItemSize = CalcItemSize(this.model, nextItemModel);
						var nextItemWidth = nextItemSize.x + m_space.x;
						if (aggregatedItemWidth + nextItemWidth <= maxWidth)
						{
							maxItemHeight = Mathf.Max(maxItemHeight, nextItemSize.y);
							aggregatedItemWidth += nextItemWidth;
						}
						else
						{
							break;
						}
					}

					if (height.HasValue)
					{
						y += height.Value + m_space.y;
					}

					height = maxItemHeight;

					float offset;
					if (m_horizontalAlignment == HorizontalAlignment.Left)
					{
						offset = 0.0f;
					}
					else if (m_horizontalAlignment == HorizontalAlignment.Right)
					{
						offset = 1.0f;
					}
					else
					{
						offset = 0.5f;
					}

					// Example: inner width 300, row width 200, centred gives x = left + 50.
					x = m_offset.left + (maxWidth - aggregatedItemWidth) * offset;
				}

				// y grows downward, so it is negated for a top-left-anchored position.
				var refPt = new Vector2(x, -y);
				var localPivot = itemView.rectTransform.pivot;
				itemView.rectTransform.anchorMax = itemView.rectTransform.anchorMin = new Vector2(0.0f, 1.0f);
				itemView.rectTransform.anchoredPosition = RectTools.CornerPositionToAnchored(
					refPt, localPivot, itemSize, RectTools.Corner.TopLeft
				);

				startIndex++;
				x += itemSize.x + m_space.x;
			});

			var size = rectTransform.sizeDelta;
			// With no items, y stays at the top offset and height at 0, giving top plus bottom.
			size.y = y + height.GetValueOrDefault() + m_offset.bottom;
			rectTransform.sizeDelta = size;
		}

		public override Vector2 CalcSize(ICollectionViewModel model)
		{
			var currentWidth = rectTransform.rect.size.x;
			float currentHeight = 0.0f;
			float maxWidth = rectTransform.rect.size.x - m_offset.horizontal;
			
			var items = model.items;
			if (items.Length == 0)
			{
				return new Vector2(currentWidth, m_offset.vertical);
			}

			var size = CalcItemSize(model, items[0]);
			var maxItemHeight = size.y;
			var aggregatedItemWidth = size.x;
			
			for (int i = 1; i < items.Length; i++)
			{
				size = CalcItemSize(model, items[i]);
				// Example: inner width 100, spacing 10, widths 40, 40, 40: the second item brings
				// the row to 90, and the third would reach 140, so it wraps.
				if (aggregatedItemWidth + size.x + m_space.x <= maxWidth)
				{
					aggregatedItemWidth += size.x + m_space.x;
					maxItemHeight = Mathf.Max(maxItemHeight, size.y);
				}
				else
				{
					currentHeight += maxItemHeight + m_space.y;
					aggregatedItemWidth = size.x;
					maxItemHeight = size.y;
				} 
			}
			currentHeight += maxItemHeight + m_offset.vertical;

			return new Vector2(currentWidth, currentHeight);
		}

		private static Vector2 CalcItemSize(ICollectionViewModel containerModel, IHasKey itemModel)
		{
			var itemView = ResolveItemView(containerModel, itemModel);
			return itemView.CalcSize(itemModel);
		}

		private static IView<IHasKey> ResolveItemView(ICollectionViewModel containerModel, IHasKey itemModel)
		{
			return ViewLoader.Load(itemModel, containerModel.resolver);
		}
	}
}

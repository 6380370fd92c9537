/*
 * Lays out a virtualised scrolling list: only items that overlap the viewport get live views, and
 * every other item only adds its prefab size to positions and to the content length. A reaction
 * built in Awake turns the content's scroll offset into two counts held in atoms: a hidden count
 * of leading items scrolled fully past, and a visible count. Render reads both counts, places
 * pooled views through PooledKeyedViewMapper and resizes the content. Item sizes come from the
 * prefab resolved through ViewLoader, not from live instances. DidModelSet resets the scroll,
 * creates the mapper once and updates the reaction, and WillModelReset unlinks it.
 */
using DraneTro.Arch.View.Mappers;
using DraneTro.Arch.View.Resolvers;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DraneTro.Arch.View.Lists
{
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollListView : UIView<ICollectionViewModel>
    {
        public enum ChildrenAnchor
        {
            Inherit,
            Center,
            Stretch,
        }
        
        public enum ScrollDirection
        {
            Vertical,
            Horizontal,
        }
    
        /// <summary>
        /// Padding along the scroll axis: top or left comes before the first item and bottom or
        /// right after the last when the content is sized.
        /// </summary>
        [Header("Layout")]
        public RectOffset m_offset;
        [Tooltip("Spacing not implemented yet")]
        public float m_spacing;
        public ScrollDirection m_direction;
        public ChildrenAnchor m_childrenAnchor;
        
        /// <summary>
        /// The viewport length is taken from this view's own rect, not from the ScrollRect's
        /// viewport.
        /// </summary>
        private Vector2 listSize
        {
            get { return rectTransform.rect.size; }
        }
        
        public ScrollRect scroll
        {
            get { return m_scroll; }
        }
        
        private ScrollRect m_scroll;
        private RectTransform m_content;
        private PooledKeyedViewMapper m_viewMapper;
        
        /// <summary>
        /// Number of leading items whose far edge lies before the scroll position; the reaction
        /// writes it and Render uses it as the first index that gets a view.
        /// </summary>
        private IMutableAtom<int> m_hiddenCount = Atom.Value(0);
        /// <summary>
        /// Number of items, starting at the first non-hidden one, that begin before the viewport's
        /// far edge; this is how many views Render asks the mapper for.
        /// </summary>
        private IMutableAtom<int> m_visibleCount = Atom.Value(0);
        private ReactionAtom m_countersUpdater;
        
        // ReSharper disable once InconsistentNaming
        private IMutableAtom<int> m_scrollValue = Atom.Value(0);

        /// <summary>
        /// Cached once in Awake from m_direction; the counters and Render use it, while
        /// SetChildAnchor and FixPosition read m_direction directly.
        /// </summary>
        private bool m_vertical;

        protected override void Awake()
        {
            base.Awake();
            m_scroll = GetComponent<ScrollRect>();
            m_vertical = m_direction == ScrollDirection.Vertical;
            m_content = m_scroll.content;
            // Every scroll movement writes the content offset into m_scrollValue, which the
            // reaction below reads.
            m_scroll.onValueChanged.AddListener(OnScrollChanged);

            m_countersUpdater = Atom.Reaction(() =>
            {
                // Read only so the reaction touches the scroll atom; the value is discarded
                // because the position is taken from m_content below.
                m_scrollValue.Get();

                // Current by screen (top of scroll is current)
                int countHiddenScreen = 0, countVisibleScreen = 0;

                // Config
                float viewLength;
                float localPosition;
                float offset;
                
                if (m_vertical)
                {
                    viewLength = listSize.y;
                    localPosition = m_content.anchoredPosition.y;
                    offset = m_offset.top;
                }
                else
                {
                    viewLength = listSize.x;
                    // Scrolling right moves the content to negative x, so the sign is flipped and
                    // both axes measure the scrolled distance as a positive number.
                    localPosition = -m_content.anchoredPosition.x;
                    offset = m_offset.left;
                }

                // Add item sizes
                foreach (var item in model.items)
                {
                    // Sizes come from each item's resolved prefab, so every run walks the whole
                    // model.
                    var itemSize = CalcSize(model, item);
                    float itemLength = m_vertical ? itemSize.y : itemSize.x;

                    // Current screen
                    if (localPosition > offset + itemLength)
                    {
                        // An item is hidden when it ends before the scroll position: with 100-tall
                        // items, top padding 0 and a scroll of 250, the items ending at 100 and
                        // 200 are hidden but the one spanning 200 to 300 is not.
                        ++countHiddenScreen;
                    }

                    // Counts every item that starts before the viewport's end, hidden ones
                    // included; in the same example with a 300 viewport, the items starting at 0
                    // through 500 count, which is 6, because 500 < 550.
                    if (offset < localPosition + viewLength)
                    {
                        ++countVisibleScreen;
                    }
                    
                    // Total
                    offset += itemLength;
                }

                // Set current
                m_hiddenCount.value = countHiddenScreen;
                // Removing the hidden ones leaves the items that overlap the viewport: 6 - 2 = 4
                // views, items 2 to 5.
                m_visibleCount.value = countVisibleScreen - countHiddenScreen;
            });
        }

        private void OnScrollChanged(Vector2 value)
        {
            var anchoredPosition = m_content.anchoredPosition;
            // Truncated to whole units, so movement within one unit writes the same value again.
            m_scrollValue.value = (int)(m_vertical ? anchoredPosition.y : anchoredPosition.x);
        }

        protected override void DidModelSet()
        {
            base.DidModelSet();
            // Jumps back to the start, which is the left edge horizontally and the top vertically,
            // where ScrollRect's vertical value 1 means the top.
            m_scroll.horizontalNormalizedPosition = 0f;
            m_scroll.verticalNormalizedPosition = 1f;
            
            // Built only once; its lambda reads model when it is called, so it resolves against
            // whichever model is current.
            if (m_viewMapper == null)
            {
                m_viewMapper = new PooledKeyedViewMapper(
                    it => ResolveViewInternal(model, it),
                    m_content, 
                    false);
            }
            
            // Computes the counters for the new model before the first Render reads them.
            m_countersUpdater.Update();
        }

        protected override void WillModelReset()
        {
            base.WillModelReset();
            // Detaches the counters reaction from the outgoing model; DidModelSet updates it again
            // for the next model.
            m_countersUpdater.Unlink();
        }
        
        protected override void Render()
        {
            base.Render();

            int hiddenCount = m_hiddenCount.value;
            int visibleCount = m_visibleCount.value;
            
            // Running content length along the scroll axis, starting from the leading padding.
            float contentHeight = m_vertical ? m_offset.top : m_offset.left;
            // When the model reports a scrollable count, only items whose index is below it add to
            // the content length, although every item is still positioned; 10 items of 50 with a
            // count of 6 and padding of 10 on each side give 10 + 300 + 10 = 320.
            int? scrollableCount = (model as IWithScrollableItemsCount)?.scrollableItemsCount;
            
            // Leading edge of the next item; it moves past every hidden item, so the first
            // rendered view sits right after them.
            float topOffset = m_vertical ? m_offset.top : m_offset.left;
            var models = model.items;

            int index = 0;

            for (; index < hiddenCount; ++index)
            {
                var size = CalcSize(model, models[index]);
                float length = m_vertical ? size.y : size.x;
                topOffset += length;

                if (scrollableCount.HasValue && !(scrollableCount.HasValue && index < scrollableCount.Value))
                {
                    continue;
                }

                contentHeight += length;
            }

            // Vertical items stack downward from the top as negative y, and horizontal ones stack
            // rightward.
            var dir = m_vertical ? Vector2.down : Vector2.right;
            
            // Receives the hidden and visible counts from the reaction; the callback places each
            // rendered view at topOffset and moves topOffset past it.
            m_viewMapper.Render(
                models, 
                hiddenCount, 
                visibleCount, 
                (itemView, itemModel) =>
                {
                    SetChildAnchor(itemView.rectTransform);
                    var size = CalcSize(model, itemModel);
                    float sizeLength = m_vertical ? size.y : size.x;
                    itemView.rectTransform.anchoredPosition = FixPosition(dir * topOffset, itemView.rectTransform.pivot, size);
                    topOffset += sizeLength;
                    if (!scrollableCount.HasValue || (scrollableCount.HasValue && index < scrollableCount.Value))
                    {
                        contentHeight += sizeLength;
                    }

                    // Advancing index here lets the trailing loop continue after the rendered
                    // range, which relies on the callback running once per rendered item, in
                    // order.
                    ++index;
                });

            // Items after the viewport get no view but still add to the content length.
            for (; index < models.Length; ++index)
            {
                var size = CalcSize(model, models[index]);
                float length = m_vertical ? size.y : size.x;
                topOffset += length;

                if (scrollableCount.HasValue && !(scrollableCount.HasValue && index < scrollableCount.Value))
                {
                    continue;
                }

                contentHeight += length;
            }

            // Only the scroll-axis size changes; the content keeps its cross-axis size.
            var sizeDelta = m_content.sizeDelta;
            if (m_vertical)
            {
                sizeDelta.y = contentHeight + m_offset.bottom;
            }
            else
            {
                sizeDelta.x = contentHeight + m_offset.right;
            }
            
            m_content.sizeDelta = sizeDelta;
        }

        protected void SetChildAnchor(RectTransform rect)
        {
            float min = m_vertical ? rect.anchorMin.x : rect.anchorMin.y;
            float max = m_vertical ? rect.anchorMax.x : rect.anchorMax.y;

            switch (m_childrenAnchor)
            {
                case ChildrenAnchor.Inherit:
                {
                    // Inherit keeps the prefab's cross-axis anchors only if RectTools accepts them
                    // as stretch anchors, and otherwise replaces them with centre anchors.
                    if (!RectTools.IsStretchAnchors(min, max))
                    {
                        RectTools.SetCenterAnchors(out min, out max);
                    }
                    break;
                }
                case ChildrenAnchor.Center:
                {
                    RectTools.SetCenterAnchors(out min, out max);
                    break;
                }
                case ChildrenAnchor.Stretch:
                {
                    RectTools.SetStretchAnchors(out min, out max);
                    break;
                }
            }

            // The scroll-axis anchor is pinned to the top edge (y = 1) or the left edge (x = 0),
            // the same edge topOffset is measured from.
            if (m_direction == ScrollDirection.Vertical)
            {
                rect.anchorMin = new Vector2(min, 1f);
                rect.anchorMax = new Vector2(max, 1f);
            }
            else
            {
                rect.anchorMin = new Vector2(0f, min);
                rect.anchorMax = new Vector2(0f, max);
            }
        }
        
        // Pos in anchored coordinate space to pos in UGUI space
        private Vector2 FixPosition(Vector2 position, Vector2 pivot, Vector2 size)
        {
            // cases
            // vertical: top-stretch
            // horizontal: left-center

            if (m_direction == ScrollDirection.Vertical)
            {
                // A vertical position describes the item's top-centre point and a horizontal one
                // its middle-left point; RectTools turns it into an anchoredPosition for the given
                // pivot and size.
                return RectTools.CornerPositionToAnchored(
                    position, 
                    pivot, 
                    size, 
                    RectTools.Corner.TopCenter);
            }
            
            return RectTools.CornerPositionToAnchored(
                position,
                pivot,
                size,
                RectTools.Corner.MiddleLeft);
        }

        private static IView<IHasKey> ResolveViewInternal(ICollectionViewModel containerModel, IHasKey itemModel)
        {
            return ViewLoader.Load(itemModel, containerModel.resolver);
        }

        private static Vector2 CalcSize(ICollectionViewModel containerModel, IHasKey itemModel)
        {
            // The result is the cached prefab component, not a pooled instance, so sizes are
            // measured without creating any views.
            var prefab = ResolveViewInternal(containerModel, itemModel);
            return prefab.CalcSize(itemModel);
        }
    }
}

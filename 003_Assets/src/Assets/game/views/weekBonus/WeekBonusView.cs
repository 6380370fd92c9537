/*
 * Renders the week bonus screen: grab or locked state, time left, and pooled item views laid out
 * in rows inside m_itemViewParent. DidModelSet builds the mapper once, choosing a prefab by the
 * item model's interface. Render then passes the items through the mapper and places each view by
 * hand. WeekBonusViewModel holds the atoms and the grab callback.
 */
using System;
using System.Linq;
using Assets.game.views.weekBonus.items;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Mappers;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.weekBonus
{
    public sealed class WeekBonusView : UIAnimatedView<IWeekBonusViewModel>
    {
        [NotNull] public RectTransform m_itemViewParent;
        [NotNull] public WeekBonusCurrencyItemView m_currencyViewPrefab;
        [NotNull] public WeekBonusKnifeItemView m_knifeViewPrefab;
        [NotNull] public WeekBonusCharacterItemView m_characterViewPrefab;
        [NotNull] public GameObject m_grabRoot;
        [NotNull] public GameObject m_lockedRoot;
        public Button m_grabButton;
        public TMP_Text m_timeLeft;

        protected override void Awake()
        {
            base.Awake();

            m_grabButton.onClick.AddListener(() => model.onGrab.TryInvoke());
        }

        private PooledKeyedViewMapper m_itemViews;

        protected override void DidModelSet()
        {
            base.DidModelSet();

            // The mapper is created on the first model set only, and later models reuse the same
            // pool.
            if (m_itemViews == null)
            {
                // The selector throws ArgumentException for an item model that matches none of the
                // three interfaces.
                m_itemViews = new PooledKeyedViewMapper(model => model switch
                {
                    IWeekBonusCurrencyItemViewModel _ => m_currencyViewPrefab,
                    IWeekBonusKnifeItemViewModel _ => m_knifeViewPrefab,
                    IWeekBonusCharacterItemViewModel _ => m_characterViewPrefab,
                    _ => throw new ArgumentException()
                }, m_itemViewParent, false);
            }
        }

        protected override void Render()
        {
            base.Render();

            bool canGrab = model.canGrab.value;
            m_grabRoot.SetActive(canGrab);
            m_lockedRoot.SetActive(!canGrab);
            m_grabButton.interactable = canGrab;
            m_timeLeft.text = model.timeLeft.value;

            var items = model.items.value;

            int maxWidth = (int)m_itemViewParent.sizeDelta.x;

            // The callback captures these and carries them across items: x is the next left edge,
            // y is the current row's top, and count is the index of the next item.
            int count = 0;
            int x = 0;
            int y = 0;
            m_itemViews.Render(items, (view, model) =>
            {
                int width = (int)view.rectTransform.sizeDelta.x;
                int height = (int)view.rectTransform.sizeDelta.y;

                // Wrapping is checked only on overflow, so the first row stays left-aligned at x =
                // 0 and only later rows are centered. y moves down by the height of the item that
                // overflowed.
                if (x + width > maxWidth)
                {
                    y += height;

                    int runningWidth = 0;
                    // Measures the row from the current item using prefab widths, adding items
                    // while the running total in runningWidth still fits.
                    int rowWidth = items.Skip(count).TakeWhile(o => (runningWidth += GetSize(o)) <= maxWidth).Sum(o => GetSize(o));

                    // For example, with maxWidth 500 and remaining widths 200, 200, 200,
                    // runningWidth reaches 200, then 400, then 600 fails. So rowWidth is 400 and x
                    // = (500 - 400) / 2 = 50.
                    x = (maxWidth - rowWidth) / 2;
                }

                Vector2 position;
                position.x = x;
                position.y = -y;
                view.rectTransform.anchoredPosition = TopLeftCornerPositionToAnchored(position, view.rectTransform.pivot, view.rectTransform.sizeDelta);

                count++;
                x += width;
            });
        }

        /// <summary>
        /// Converts a top-left corner to an anchored position for the given pivot. For example,
        /// size (100, 80) with pivot (0.5, 0.5) at (50, -10) gives (100, -50).
        /// </summary>
        private static Vector2 TopLeftCornerPositionToAnchored(Vector2 position, Vector2 pivot, Vector2 size)
        {
            return position + new Vector2((size.x * pivot.x), -size.y * (1 - pivot.y));
        }

        /// <summary>
        /// Reads the width from the prefab, not the live view, so row centering agrees with
        /// placement only while live views keep their prefab widths.
        /// </summary>
        private int GetSize(IWeekBonusItemViewModel model)
        {
            IView view = model switch
            {
                IWeekBonusCurrencyItemViewModel _ => m_currencyViewPrefab,
                IWeekBonusKnifeItemViewModel _ => m_knifeViewPrefab,
                IWeekBonusCharacterItemViewModel _ => m_characterViewPrefab,
                _ => null
            };

            return (int)view.rectTransform.sizeDelta.x;
        }
    }

    /// <summary>
    /// Holds the atoms and grab callback that WeekBonusView reads; each property is set only in the
    /// constructor.
    /// </summary>
    public class WeekBonusViewModel : IWeekBonusViewModel
    {
        public WeekBonusViewModel(IAtom<IWeekBonusItemViewModel[]> items, IAtom<bool> canGrab, IAtom<string> timeLeft, Action onGrab)
        {
            this.items = items;
            this.canGrab = canGrab;
            this.timeLeft = timeLeft;
            this.onGrab = onGrab;
        }

        public IAtom<IWeekBonusItemViewModel[]> items { get; private set; }
        public IAtom<bool> canGrab { get; private set; }
        public IAtom<string> timeLeft { get; private set; }
        public Action onGrab { get; private set; }
    }
}

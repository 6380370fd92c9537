using System.Linq;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Lists;
using UnityEngine;

namespace Game.Tests.Collection
{
    // The lists of the collection and sets pages build only the cells in their viewport, which a blank
    // prefab makes one cell long.
    internal static class Lists
    {
        // A drag on the list, as Unity's ScrollRect gives it: the content moves and the list hears of it.
        // A blank prefab leaves the list's direction vertical.
        public static void Scroll(ScrollListView list, float distance)
        {
            var vertical = list.m_direction == ScrollListView.ScrollDirection.Vertical;
            list.scroll.content.anchoredPosition = vertical ? new Vector2(0, distance) : new Vector2(-distance, 0);
            list.scroll.onValueChanged.Invoke(Vector2.zero);
            UnityEngine.Frames.Step(1f / 30);
        }

        // The shown cells of a list, in list order.
        public static T[] Cells<T>(ScrollListView list) where T : Component, IView
        {
            return Object.FindObjectsOfType<T>().Where(v => v.transform.parent == list.scroll.content)
                .OrderBy(v => System.Array.IndexOf(list.model.items, ((IView<IHasKey>)v).model)).ToArray();
        }

        // The cell at that index, scrolled to (cells are 100 long).
        public static T Cell<T>(ScrollListView list, int index) where T : Component, IView
        {
            Scroll(list, 100 * index);
            return Cells<T>(list).Last();
        }
    }
}

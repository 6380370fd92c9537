/*
 * Holds a pulled item list and exposes only the visible items, both wrapped in atoms so that the
 * visible list is derived from the current item list. A subclass adds a scrollable-item count read
 * from a caller-supplied atom.
 */
using System;
using System.Linq;
using DraneTro.Async;

namespace DraneTro.Arch.View
{
    public class CollectionViewModel : ICollectionViewModel
    {
        private readonly IAtom<IHasKey[]> m_itemsMem;
        private readonly IAtom<IHasKey[]> m_visibleItemsMem;
        private readonly IViewResolver m_resolver;

        public CollectionViewModel(AtomPull<IHasKey[]> items, IViewResolver resolver = null)
        {
            m_itemsMem = Atom.Func(items);
            m_visibleItemsMem = Atom.Func(new AtomPull<IHasKey[]>(GetVisibleItems));
            m_resolver = resolver;
        }

        public IHasKey[] items
        {
            get { return m_visibleItemsMem.value; }
        }

        public IViewResolver resolver
        {
            get { return m_resolver; }
        }

        /// <summary>
        /// Items that do not implement IHasVisibility always stay; the others stay only if visible.
        /// Example: [A hidden, B plain, C visible] gives [B, C]. If no item implements it, the same
        /// array is returned without copying.
        /// </summary>
        private IHasKey[] GetVisibleItems()
        {
            var items = m_itemsMem.value;
            if (items.Any(it => it is IHasVisibility))
            {
                return items.Where(it =>
                    {
                        var visible = it as IHasVisibility;
                        return visible == null || visible.visible;
                    })
                    .ToArray();
            }

            return items;
        }
    }
    
    public class CollectionViewModelWithScrollCount : CollectionViewModel, IWithScrollableItemsCount
    {
        private readonly IAtom<int> m_scrollableItemCount;

        public CollectionViewModelWithScrollCount(AtomPull<IHasKey[]> items, IAtom<int> scrollableItemsCount, IViewResolver resolver = null) : base(items, resolver)
        {
            m_scrollableItemCount = scrollableItemsCount;
        }

        public int scrollableItemsCount
        {
            get => m_scrollableItemCount.value;
        }
    }
}

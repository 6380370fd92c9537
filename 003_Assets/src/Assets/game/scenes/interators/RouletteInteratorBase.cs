/*
 * Drives a weighted roulette that turns a spin into an award. Subclasses supply the roulette, the
 * category and item switchers, the per-type droppable pools, per-type key switchers and award
 * builders through the abstract factory methods, which the constructor calls once in a fixed
 * order. Spin refreshes the roulette and keeps only the categories and items whose type and rarity
 * still have droppable entries. It then lets the switchers pick one of each, updates the chosen
 * category and resolves the item into an AwardDef. The static helpers let subclasses force a
 * specific item key or category while a condition holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.roulette;
using Assets.game.model.item;
using Assets.game.model.roulette;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Storage;
using DraneTro.Switchers;
using DraneTro.Unity;

namespace Assets.game.scenes.interators
{
    internal abstract class RouletteInteratorBase
    {
        /// <summary>
        /// Maps a roulette item type to its pool of droppable definitions. Types with no pool count
        /// as always available.
        /// </summary>
        public class ItemsCollection : Dictionary<string, Items>
        {
            public bool HasAny(string type, string rarity)
            {
                Items items;
                if (TryGetValue(type, out items))
                {
                    // The rarity string is converted to ItemRarity first. A category that needs a
                    // rarity with no remaining definitions of this type therefore fails the check
                    // and is dropped from the spin.
                    return items.HasAny(ItemUtils.GetRarity(rarity));
                }
                return true; // there are always gold and tickets
            }
        }
        /// <summary>
        /// Holds a delegate that yields item definitions, a filtered atom over that delegate's
        /// result, and one derived atom per rarity built on the filtered one. The filter runs
        /// inside the atom function over the delegate's current result, not over an array captured
        /// once.
        /// </summary>
        public class Items
        {
            public Items(Func<ItemDef[]> items, Func<ItemDef, bool> filter)
            {
                m_source = items;
                m_items = Atom.Func(() => m_source
                    .Invoke()
                    .Where(filter));

                // Since C# 5 each foreach iteration gets its own rarity variable. Every per-rarity
                // atom therefore filters by its own rarity instead of the last one in the loop.
                foreach (var rarity in ItemUtils.AllItemRarities)
                {
                    m_itemsByRarity.Add(rarity, Atom.Func(() => m_items
                        .value
                        .Where(o => o.rarity == rarity)));
                }
            }

            /// <summary>
            /// Returns the unfiltered definitions, including any the filter would exclude.
            /// </summary>
            public ItemDef[] GetSource()
            {
                return m_source.Invoke();
            }

            public bool HasAny(ItemRarity rarity)
            {
                return m_itemsByRarity[rarity].value.Any();
            }

            /// <summary>
            /// Used by GetAward to list candidate keys. Spin filters categories and items by HasAny
            /// first, so the switcher is meant to get a non-empty array here.
            /// </summary>
            public string[] GetItemKeys(ItemRarity rarity)
            {
                return m_itemsByRarity[rarity]
                    .value
                    .Select(k => k.key)
                    .ToArray();
            }

            private readonly Func<ItemDef[]> m_source;
            private readonly IAtom<IEnumerable<ItemDef>> m_items;

            private readonly Dictionary<ItemRarity, IAtom<IEnumerable<ItemDef>>> m_itemsByRarity =
                new Dictionary<ItemRarity, IAtom<IEnumerable<ItemDef>>>();
        }

        private readonly Roulette m_roulette;
        private readonly ISwitcher<RouletteCategory> m_categorySwitcher;
        private readonly ISwitcher<RouletteItem> m_itemSwitcher;
        private readonly ItemsCollection m_droppable;
        private readonly Dictionary<string, Func<string, AwardDef>> m_awards;
        private readonly Dictionary<string, ISwitcher<string>> m_itemSwitchers;

        protected abstract Roulette CreateRoulette();
        protected abstract ISwitcher<RouletteCategory> CreateRouletteCategorySwitcher();
        protected abstract ISwitcher<RouletteItem> CreateRouletteItemSwitcher();
        protected abstract ItemsCollection CreateCollection();
        protected abstract Dictionary<string, ISwitcher<string>> CreateSwitchers();
        protected abstract Dictionary<string, Func<string, AwardDef>> CreateAwardBuilders();

        private readonly IAccount m_account = Locator.Resolve<IAccount>();

        /// <summary>
        /// The factories are virtual calls made from the base constructor. C# runs derived field
        /// initializers before this body, so subclass fields resolved through Locator are already
        /// set, but subclass constructor bodies have not run yet.
        /// </summary>
        public RouletteInteratorBase()
        {
            m_roulette = CreateRoulette();
            m_categorySwitcher = CreateRouletteCategorySwitcher();
            m_itemSwitcher = CreateRouletteItemSwitcher();
            m_droppable = CreateCollection();
            m_awards = CreateAwardBuilders();
            m_itemSwitchers = CreateSwitchers();
        }

        protected Future<AwardDef> Spin()
        {
            return Future.Run(() => Future.Run(() =>
            {
                // Item amounts are updated from the current spin gold fee before the roulette is
                // refreshed and queried.
                m_roulette.UpdateItemsAmounts(m_account.spinGoldFee.value);
                m_roulette.Refresh();

                var eligibleCategories = m_roulette
                    .GetCategories()
                    .Where(c =>
                    {
                        // A category is eligible only if every rarity it lists still has a
                        // droppable item of its type. Gold and ticket categories pass through the
                        // fallback in ItemsCollection.HasAny.
                        return c.rarities.All(r => m_droppable.HasAny(c.type, r));
                    })
                    .ToArray();
                var category = m_categorySwitcher.Switch(eligibleCategories);
                var eligibleItems = m_roulette
                    .GetItems(category)
                    .Where(o =>
                    {
                        // Items are filtered again by their own type and rarity, so the item
                        // switcher only sees entries that GetAward can resolve.
                        return m_droppable.HasAny(o.type, o.rarity);
                    })
                    .ToArray();
                var item = m_itemSwitcher.Switch(eligibleItems);

                // The goods counter is bumped and probabilities are recalculated for the picked
                // item before the award is built.
                category.goods++;
                category.RecalculateProbabilties(item);

                var award = GetAward(item);
                return Future.Value(award);
            }));
        }

        /// <summary>
        /// Knife, character and box pick a concrete key from that type's pool through its key
        /// switcher and pass it to that type's award builder. Gold and ticket take their count from
        /// the item's amount. Any other type throws.
        /// </summary>
        private AwardDef GetAward(RouletteItem item)
        {
            switch (item.type)
            {
                case "knife":
                case "character":
                case "box":
                    var rarity = ItemUtils.GetRarity(item.rarity);
                    var eligibleItems = m_droppable[item.type].GetItemKeys(rarity);
                    // Needs an entry for the type in m_droppable, m_itemSwitchers and m_awards; a
                    // missing key throws KeyNotFoundException.
                    var key = m_itemSwitchers[item.type].Switch(eligibleItems);
                    return m_awards[item.type](key);

                case "gold":
                    var gold = item.amount.Get();
                    return AwardDef.NewGoldAward(gold);

                case "ticket":
                    var tickets = item.amount.Get();
                    return AwardDef.NewTicketAward(tickets);

                default:
                    throw new Exception("Unknown award type " + item.type);
            }
        }

        /// <summary>
        /// The override is installed only if the condition holds at setup, and it stays in force
        /// while when(value) returns true. For example, with value knife_music and a not-yet-owned
        /// check, the switcher yields knife_music until the account owns it.
        /// </summary>
        protected static void AddItemOverride(SwitcherOverride<string> switcher, string value, Func<string, bool> when)
        {
            if (when(value))
            {
                switcher.Override(new DraneTro.Switchers.Single.SingleSwitcher<string>(value), () => when(value));
            }
        }

        /// <summary>
        /// Builds a one-item category of the given type and rarity with a single amount of 1. The
        /// category switcher is forced to return it while when(item) holds; the condition is
        /// checked against the item key, not the type.
        /// </summary>
        protected static void AddCategoryOverride(SwitcherOverride<RouletteCategory> switcher, string type, ItemRarity rarity, string item, Func<string, bool> when)
        {
            if (when(item))
            {
                var roulette = Locator.Resolve<Roulette>();
                var category = new RouletteCategory(roulette, string.Empty, new RouletteCategoryDef
                {
                    type = type,
                    items = new[]
                    {
                        new RouletteItemDef
                        {
                            type = type,
                            amountType = "single",
                            amount = 1F,
                            rarity = ItemUtils.GetRarityKey(rarity),
                        }
                    },

                }, Locator.Resolve<IStorage>());

                switcher.Override(new DraneTro.Switchers.Single.SingleSwitcher<RouletteCategory>(category), () => when(item));
            }
        }
    }
}

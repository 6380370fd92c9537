/*
 * Tests the sets page and the set view inside it. SetsTests opens the page from the home footer
 * and claims the starter set's bonus. The gold and the claim must wait for the grab popup to
 * close, the new-sets counter must fall from 1 to 0, and the claimed set must move to the end of
 * the list with a currency view in its reward slot. ThreeItemSetViewTests builds a SetsPanel
 * prefab on its own, gives it three knife items and a bonus, then swaps the bonus for gold. It
 * checks that each slot holds one view and that the items keep their slots. Lists.Cell scrolls a
 * list to the cell it returns.
 */
using System.Linq;
using Assets.game.views.collection;
using Assets.game.views.footerPanel;
using Assets.game.views.sets;
using Assets.game.views.storeGrab;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests.Collection
{
    public class SetsTests : GameTest
    {
        // The shown views in a slot of a set view.
        internal static Component[] Slot(Component view, string name)
        {
            var slot = Child(view, name).transform;
            // Only active children count, so views hidden in the slot are left out; the rest keep
            // the children's order.
            return Enumerable.Range(0, slot.childCount).Select(slot.GetChild).Where(t => t.gameObject.activeSelf).ToArray<Component>();
        }

        // The one view in a slot of a panel's set view, or null.
        private static T InSlot<T>(SetsPanelView panel, string slot) where T : Component
        {
            var shown = Slot(panel, slot);
            // Gives null both for an empty slot and for one showing several views, so a stray
            // extra view fails the caller's NotNull check.
            return shown.Length == 1 ? shown[0].GetComponent<T>() : null;
        }

        [Fact]
        public void ClaimTheCollectedSetAfterItsPopupOnce()
        {
            StartAtHome();
            Click(View<FooterPanelView>(), "m_SetsButton");
            Wait(1);
            var list = View<SetsPanelsView>();
            // One set counts as new before the claim, and the count is checked again once the
            // claim is done.
            Assert.Equal(1, Locator.Resolve<Assets.game.scenes.interators.SetsInteractor>().newItemSets.value);

            // The starter set is collected from the start and leads; its bonus slot offers the grab.
            var starter = Lists.Cell<SetsPanelView>(list, 0);
            Assert.Equal("Starter set", Text(starter, "collectionName"));
            // 3/3 marks all three of the starter's items as revealed, which makes its bonus
            // claimable.
            Assert.Equal("3/3", Text(starter, "revealedText"));
            Assert.NotNull(InSlot<CollectionKnifeView>(starter, "firstItemParent"));
            var bonus = InSlot<CollectionBonusView>(starter, "rewardParent");
            Click(bonus, "m_grabButton");
            Wait(1);

            // The popup first; gold and the claim wait for it.
            var grab = View<StoreGrabView>();
            Assert.Equal("x100", Text(grab, "m_amountText"));
            // The popup shows x100, but gold stays at the starting 300 and nothing is claimed yet.
            Assert.Equal(300, account.gold.value);
            Assert.Empty(account.grabbedSets.value);
            Click(grab, "m_grabButton");
            Wait(1);
            Assert.Null(View<StoreGrabView>());
            // The 100 is added only after the popup closes, so 300 becomes 400.
            Assert.Equal(400, account.gold.value);
            Assert.Equal(new[] { "set_starter" }, account.grabbedSets.value);
            Assert.Equal(0, Locator.Resolve<Assets.game.scenes.interators.SetsInteractor>().newItemSets.value);

            // Claimed sets go last; the starter's reward slot now shows the gold, the first slot keeps its item.
            Assert.Equal("0/3", Text(Lists.Cell<SetsPanelView>(list, 0), "revealedText"));
            // The claimed starter is expected at index 3 after moving to the end.
            starter = Lists.Cell<SetsPanelView>(list, 3);
            Assert.Equal("Starter set", Text(starter, "collectionName"));
            Assert.NotNull(InSlot<CollectionCurrencyView>(starter, "rewardParent"));
            Assert.NotNull(InSlot<CollectionKnifeView>(starter, "firstItemParent"));
        }
    }

    public class ThreeItemSetViewTests : GameTest
    {
        private static CollectionKnifeViewModel Item(string key)
        {
            // Every item gets the same revealed state and fixed values; only the key differs.
            return new CollectionKnifeViewModel(key, Atom.Value(KnifeState.Revealed), Atom.Value(""), Atom.Value("common"),
                Atom.Value<Sprite>(null), Atom.Value(""), null);
        }

        [Fact]
        public void EachItemGoesToTheSlotOfItsIndexAcrossRenders()
        {
            // The panel comes straight from the prefab, with no list or scene around it, and is
            // activated so it renders.
            var panel = Object.Instantiate(Resources.Load<GameObject>("prefabs/ui/SetsPanel")).GetComponent<SetsPanelView>();
            panel.gameObject.SetActive(true);
            // Three items fill the item slots by index, and the bonus, marked revealed, fills the
            // reward slot.
            var items = Atom.Value<IHasKey[]>(new IHasKey[] { Item("a"), Item("b"), Item("c"), new CollectionBonusViewModel("bonus") { revealed = Atom.Value(true) } });
            panel.model = new SetsPanelViewModel("set")
            {
                title = Atom.Value("set"), revealed = Atom.Value(false), revealedTitle = Atom.Value("3/3"),
                preview = Atom.Value<Sprite>(null), items = items
            };
            // One frame lets the panel render the model before its set view is looked up.
            Wait(Frame);
            var set = panel.GetComponentInChildren<ThreeItemSetView>();
            Assert.NotNull(SetsTests.Slot(set, "rewardParent").Single().GetComponent<CollectionBonusView>());

            // The claimed reward replaces the bonus: it takes the reward slot, the items stay in theirs.
            items.value = new IHasKey[] { items.value[0], items.value[1], items.value[2], new CollectionCurrencyViewModel("gold") { amount = Atom.Value(100), type = Atom.Value("gold") } };
            Wait(Frame);
            var slots = new[] { "firstItemParent", "secondItemParent", "thirdItemParent", "rewardParent" };
            // Each slot shows exactly one view, so the replaced bonus is not left beside the
            // currency view.
            Assert.Equal(new[] { 1, 1, 1, 1 }, slots.Select(name => SetsTests.Slot(set, name).Length));
            Assert.NotNull(SetsTests.Slot(set, "rewardParent").Single().GetComponent<CollectionCurrencyView>());
            // Item a is still in the first slot, so the re-render kept the order by index.
            Assert.True(SetsTests.Slot(set, "firstItemParent").Single().GetComponent<CollectionKnifeView>().model.key == "a");
        }
    }
}

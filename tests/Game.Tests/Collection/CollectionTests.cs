using System.Linq;
using Assets.game.views.alertBox;
using Assets.game.views.collection;
using Assets.game.views.footerPanel;
using Assets.game.views.storeGrab;
using DraneTro.Arch.View.Lists;
using Xunit;

namespace Game.Tests.Collection
{
    public class CollectionTests : GameTest
    {
        // Home, the week bonus closed, then the footer's collection button.
        private static CollectionView OpenCollection()
        {
            StartAtHome();
            Click(View<FooterPanelView>(), "m_collectionButton");
            Wait(1);
            return View<CollectionView>();
        }

        private static CollectionKnifeView[] Cells(ScrollListView list)
        {
            return Lists.Cells<CollectionKnifeView>(list);
        }

        private static CollectionKnifeView Cell(ScrollListView list, int index)
        {
            return Lists.Cell<CollectionKnifeView>(list, index);
        }

        private static void Confirm()
        {
            Click(View<AlertBoxView>(), "m_positioveButton");
            Wait(1);
        }

        [Fact]
        public void BuyAKnifeForGoldThenActivateAnOwnedOne()
        {
            var collection = OpenCollection();
            var knives = collection.m_knivesView;
            Assert.NotNull(Child(Cells(knives)[0], "m_activeRoot"));

            // Second in the list: the first unowned knife, 300 gold.
            var kitchen = Cell(knives, 1);
            Assert.Equal("300 gold", Text(kitchen, "m_price"));
            Click(kitchen, "m_button");
            Confirm();
            Assert.Equal(0, account.gold.value);
            Assert.True(account.HasKnife("knife_kitchen"));
            Assert.NotNull(View<StoreGrabView>());
            Click(View<StoreGrabView>(), "m_grabButton");
            Wait(1);

            // Owned first, newest first: the kitchen knife leads and becomes the active one when tapped.
            Assert.Equal("knife_default", account.activeKnife.value);
            var owned = Cell(knives, 0);
            Click(owned, "m_button");
            Assert.Equal("knife_kitchen", account.activeKnife.value);
            Assert.NotNull(Child(owned, "m_activeRoot"));
            Assert.Null(Child(Cell(knives, 1), "m_activeRoot"));

            // The characters tab: the owned default first, the knives list emptied.
            Click(collection, "m_charactersButton");
            Assert.Empty(Cells(knives));
            Assert.True(Cell(collection.m_charactersView, 0).model.key == "char_default");
        }

        [Fact]
        public void ShortOrDeclinedPaymentsSpendNothingAndAdsAreCountedUntilEnough()
        {
            var collection = OpenCollection();
            Click(collection, "m_charactersButton");
            // The ninja costs 500 gold and 300 are held: refused before any confirm.
            Click(Cell(collection.m_charactersView, 1), "m_button");
            Wait(1);
            Assert.Null(View<AlertBoxView>());
            Assert.Equal(300, account.gold.value);
            Assert.False(account.HasCharacter("char_ninja"));

            // The kitchen knife's confirm declined: nothing paid or granted.
            Click(collection, "m_knivesButton");
            Click(Cell(collection.m_knivesView, 1), "m_button");
            Click(View<AlertBoxView>(), "m_negativeButton");
            Wait(1);
            Assert.Equal(300, account.gold.value);
            Assert.False(account.HasKnife("knife_kitchen"));

            // The gift box takes 2 ads: the first watched counts, the second grants it.
            Click(collection, "m_boxesButton");
            var boxes = collection.m_boxesView;
            var gift = Cell(boxes, 4);
            Assert.True(gift.model.key == "box_gift");
            Assert.Equal("Watch ads: 2", Text(gift, "m_adsPrice"));
            Click(gift, "m_button");
            Wait(1);
            Assert.False(account.HasBox("box_gift"));
            Assert.Equal("Watch ads: 1", Text(Cell(boxes, 4), "m_adsPrice"));
            Click(Cell(boxes, 4), "m_button");
            Wait(1);
            Assert.True(account.HasBox("box_gift"));
            Assert.NotNull(View<StoreGrabView>());
        }
    }
}

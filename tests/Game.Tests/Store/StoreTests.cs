/*
 * Checks the store page: its tiles, unpaid and paid purchases, the timed bonus with and without a
 * rewarded ad, and the starterpack offer. OpenStore starts at Home and taps the footer's shop
 * button. CollectAll then taps through the award popups one at a time, recording the title for a
 * knife popup and the amount for any other. Paid purchases are enabled by registering products and
 * prices on the BillingStore that the Locator resolves as IStore. Each test checks the account's
 * gold, tickets, ads flag and owned items to see what was granted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.game.logic;
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.views.alertBox;
using Assets.game.views.footerPanel;
using Assets.game.views.starterpack;
using Assets.game.views.store.items;
using Assets.game.views.storeGrab;
using DraneTro.Purchasing;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests.Store
{
    public class StoreTests : GameTest
    {
        // Home with the week bonus closed, then the footer's shop button.
        private static void OpenStore()
        {
            StartAtHome();
            Click(View<FooterPanelView>(), "m_shopButton");
        }

        private static T[] Views<T>() where T : Component
        {
            // FindObjectsOfType returns only active objects of the type.
            return UnityEngine.Object.FindObjectsOfType<T>();
        }

        // Each award's popup is collected in turn; gives the popups' amounts or titles.
        private static string[] CollectAll()
        {
            var shown = new List<string>();
            // Each check comes a second after the previous step, so the next popup has had time to
            // appear; the loop ends when none is left.
            Wait(1);
            for (var grab = View<StoreGrabView>(); grab != null; grab = View<StoreGrabView>())
            {
                // A visible knife group marks a knife award, recorded by its title; any other
                // award is recorded by its amount text.
                shown.Add(grab.m_knifeGroup.alpha > 0 ? grab.m_title.text : grab.m_amountText.text);
                Click(grab, "m_grabButton");
                Wait(1);
            }
            return shown.ToArray();
        }

        [Fact]
        public void StorePageShowsItsTilesAnUnpaidPackGrantsNothingAndTheBonusComesAfterAnAd()
        {
            OpenStore();
            Assert.NotNull(View<StoreNoAdsItemView>());
            Assert.NotNull(View<StoreStarterpackItemView>());
            var packs = Views<StorePurchaseItemView>();
            // There are four ticket packs, read through their amount labels.
            Assert.Equal(new[] { "x10", "x30", "x80", "x200" }, packs.Select(v => Text(v, "m_amountText")));
            // The billing stand-in knows no product, so no price is known.
            Assert.All(packs, v => Assert.Equal("Unavailable", Text(v, "m_priceText")));

            var error = new StringWriter();
            var console = Console.Error;
            // Console error output is captured around the buy so the unpaid message can be
            // checked. The finally block restores it even if the click throws.
            Console.SetError(error);
            try
            {
                Click(packs[0], "m_buyButton");
            }
            finally
            {
                Console.SetError(console);
            }
            Assert.Contains("tickets_10 is not paid", error.ToString());
            // The unpaid pack adds no tickets, leaves ads on and shows no popup.
            Assert.Equal(3, account.tickets.value);
            Assert.False(account.adsDisabled.value);
            Assert.Null(View<StoreGrabView>());

            // The first bonus waits 5 minutes: the confirm, then a rewarded ad, then 100 gold.
            var bonus = View<StoreBonusItemView>();
            // A non-empty timer means the bonus is still waiting, so opening it asks first.
            Assert.NotEqual("", Text(bonus, "m_timeText"));
            Click(bonus, "m_openButton");
            Click(View<AlertBoxView>(), "m_positioveButton");
            Wait(1);
            // The ad's reward brings gold to 300 + 100 = 400.
            Assert.Equal(400, account.gold.value);
            Assert.Equal(new[] { "x100" }, CollectAll());
        }

        [Fact]
        public void AReadyBonusIsTakenWithoutAnAdAndScalesWithTheSpinFee()
        {
            // A returning player: the fifth spin fee (500) and the first bonus's wait over.
            var storage = new PlayerPrefsStorage();
            new LocalAccount(storage);
            // Index 4 selects the fifth fee, and "dbl" is written through a DateTime atom on the
            // same storage.
            storage.SetSafeInt("acc.goldFee", 4);
            AtomStorage.DateTimeValue(storage, "dbl", DateTime.Now).value = DateTime.Now.AddMinutes(-5);
            OpenStore();

            var bonus = View<StoreBonusItemView>();
            Assert.Equal("", Text(bonus, "m_timeText"));
            Click(bonus, "m_openButton");
            // A ready bonus opens with no confirm alert.
            Assert.Null(View<AlertBoxView>());
            // 500 at 0.5 is above the first award's minimum of 100.
            Assert.Equal(300 + 250, account.gold.value);
            Assert.Equal(new[] { "x250" }, CollectAll());
            // The next wait is then about four hours.
            Assert.StartsWith("3h 59m", Text(bonus, "m_timeText"));
        }

        [Fact]
        public void DeclinedBonusShowsNoAdAndOnceTheAdsRunOutTheNoAdsAlertComes()
        {
            OpenStore();
            var bonus = View<StoreBonusItemView>();
            Click(bonus, "m_openButton");
            // Declining closes the alert with no ad, no popup and no gold.
            Click(View<AlertBoxView>(), "m_negativeButton");
            Assert.Null(View<AlertBoxView>());
            Assert.Null(View<StoreGrabView>());
            Assert.Equal(300, account.gold.value);

            // Two ads each 30 minutes: the first award, then the default one (fee 100 at 0.25 is below 50).
            foreach (var gold in new[] { 400, 450 })
            {
                Click(bonus, "m_openButton");
                Click(View<AlertBoxView>(), "m_positioveButton");
                Wait(1);
                Assert.Equal(gold, account.gold.value);
                CollectAll();
            }
            Click(bonus, "m_openButton");
            Click(View<AlertBoxView>(), "m_positioveButton");
            Wait(1);
            // After two ads, a third request brings the No ads alert instead of a reward.
            var alert = View<AlertBoxView>();
            Assert.Equal("No ads", alert.m_title.text);
            Click(alert, "m_positioveButton");
            Assert.Null(View<StoreGrabView>());
            // Gold stays at 450.
            Assert.Equal(450, account.gold.value);
        }

        [Fact]
        public void StarterpackOfferShowsItsPriceAndAnUnpaidBuyGrantsNothingAndCloses()
        {
            OpenStore();
            Click(View<StoreStarterpackItemView>(), "m_buyButton");
            var offer = View<StarterpackView>();
            // With no product sold, the offer shows Unavailable.
            Assert.Equal("Unavailable", Text(offer, "m_priceText"));
            Click(offer, "m_buyButton");
            Wait(1);
            // An unpaid buy still closes the offer, while the tile stays.
            Assert.Null(View<StarterpackView>());
            Assert.Null(View<StoreGrabView>());
            Assert.False(account.HasKnife("knife_katana"));
            Assert.Equal(300, account.gold.value);
            Assert.NotNull(View<StoreStarterpackItemView>());
        }

        [Fact]
        public void PaidPurchasesGrantTheirAwardsTurnAdsOffAndTheOfferMovesOnUntilEveryPackIsOwned()
        {
            OpenStore();
            // The cast reaches the concrete BillingStore, whose Sell registers a product id with a
            // price.
            var billing = (global::Purchasing.BillingStore)Locator.Resolve<IStore>();
            billing.Sell("tickets_30", "$1.99");
            billing.Sell("starterpack_1", "$2.99");
            billing.Sell("starterpack_2", "$4.99");

            // The tile at index 1 grants 30 tickets, which the x30 popup confirms. It also turns
            // ads off, so the no-ads tile disappears.
            Click(Views<StorePurchaseItemView>()[1], "m_buyButton");
            Assert.Equal(3 + 30, account.tickets.value);
            Assert.True(account.adsDisabled.value);
            Assert.Equal(new[] { "x30" }, CollectAll());
            Assert.Null(View<StoreNoAdsItemView>());

            Click(View<StoreStarterpackItemView>(), "m_buyButton");
            Click(View<StarterpackView>(), "m_buyButton");
            // The first starterpack shows three popups, and the account then holds a katana, a
            // treasure box and 1000 more gold.
            Assert.Equal(3, CollectAll().Length);
            Assert.Null(View<StarterpackView>());
            Assert.True(account.HasKnife("knife_katana"));
            Assert.True(account.HasBox("box_treasure"));
            Assert.Equal(300 + 1000, account.gold.value);
            // The first pack is owned: the tile offers the second.
            Assert.Equal("$4.99", Text(View<StoreStarterpackItemView>(), "m_priceText"));

            Click(View<StoreStarterpackItemView>(), "m_buyButton");
            Click(View<StarterpackView>(), "m_buyButton");
            Assert.Equal(3, CollectAll().Length);
            // The second pack adds the king character and 10 tickets: 3 + 30 + 10 = 43.
            Assert.True(account.HasCharacter("char_king"));
            Assert.Equal(3 + 30 + 10, account.tickets.value);
            // Every award of every pack is owned: the offer is gone.
            Assert.Null(View<StoreStarterpackItemView>());
        }
    }
}

using System.Linq;
using Assets.game.views.footerPanel;
using Assets.game.views.roulette;
using Assets.game.views.storeGrab;
using Xunit;

namespace Game.Tests.Collection
{
    public class RouletteTests : GameTest
    {
        private static RouletteView OpenRoulette()
        {
            StartAtHome();
            Click(View<FooterPanelView>(), "m_rouletteButton");
            Wait(1);
            return View<RouletteView>();
        }

        // The strip's tiles in order; the winner stops mid-page, the fourth of six.
        private static RouletteRollerItemView Centre(RouletteView roulette)
        {
            var strip = roulette.m_roller.m_itemsContainer;
            return Enumerable.Range(0, strip.childCount).Select(i => strip.GetChild(i))
                .Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<RouletteRollerItemView>()).ElementAt(3);
        }

        private static int Items()
        {
            return account.knives.value.Length + account.characters.value.Length + account.boxes.value.Length;
        }

        // A spin that costs the fees given: the strip stops on the award the popup shows, and the account
        // holds it on top of what the fees left.
        private static void Spin(RouletteView roulette, string button, int goldFee, int ticketFee)
        {
            var gold = account.gold.value - goldFee;
            var tickets = account.tickets.value - ticketFee;
            var items = Items();
            Click(roulette, button);
            // Rolling: both buttons wait for the strip.
            Assert.False(roulette.m_playGoldButton.interactable);
            Assert.False(roulette.m_playTicketButton.interactable);
            Assert.Null(View<StoreGrabView>());
            Wait(7);
            var tile = Centre(roulette).model;
            var grab = View<StoreGrabView>();
            var amount = int.Parse(tile.amount.value.Substring(1));
            Assert.Equal(gold + (tile.type.value == "gold" ? amount : 0), account.gold.value);
            Assert.Equal(tickets + (tile.type.value == "ticket" ? amount : 0), account.tickets.value);
            var currency = tile.type.value == "gold" || tile.type.value == "ticket";
            Assert.Equal(currency ? items : items + 1, Items());
            if (currency) Assert.Equal(tile.amount.value, Text(grab, "m_amountText"));
            Click(grab, "m_grabButton");
            Wait(1);
        }

        [Fact]
        public void SpinForGoldStopsOnTheGrantedAward()
        {
            var roulette = OpenRoulette();
            Assert.Equal("100", Text(roulette, "m_goldFeeText"));
            Spin(roulette, "m_playGoldButton", 100, 0);
            Assert.True(roulette.m_playTicketButton.interactable);
        }

        [Fact]
        public void TicketAndAdSpinsAndShortCurrencyRefused()
        {
            var roulette = OpenRoulette();
            Assert.Equal("1", Text(roulette, "m_ticketFeeText"));
            Spin(roulette, "m_playTicketButton", 0, 1);

            // Between half the fee and the fee, the gold button spins for a rewarded ad, no gold taken.
            account.DecrementGold(account.gold.value - 60);
            Wait(Frame);
            Spin(roulette, "m_playGoldButton", 0, 0);

            // Below half the fee and without tickets: both refused.
            account.DecrementGold(account.gold.value - 40);
            account.DecrementTicket(account.tickets.value);
            Wait(Frame);
            Assert.False(roulette.m_playGoldButton.interactable);
            Click(roulette, "m_playGoldButton");
            Click(roulette, "m_playTicketButton");
            Wait(7);
            Assert.Null(View<StoreGrabView>());
            Assert.Equal(40, account.gold.value);
            Assert.Equal(0, account.tickets.value);
        }
    }
}

/*
 * Tests the account and item repository against stored data and the game config. The first test
 * spends and earns on a new account, then opens a second LocalAccount on the same storage to show
 * the changes persist. The second test looks up items by key and kind. The third test checks safe
 * ints: values are stored in parts under derived keys, and a key with only some parts written
 * counts as absent.
 */
using System;
using System.Collections.Generic;
using Assets.game.logic;
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Xunit;

namespace Game.Tests.Logic
{
    public class AccountTests : EngineTest
    {
        [Fact]
        public void AccountSpendsAndEarnsAndANewAccountOverTheSameStorageSeesIt()
        {
            var storage = Services.Storage();
            var account = Services.Account(storage);
            // Starting values from config/Account.json.
            Assert.Equal(300, account.gold.value);
            Assert.Equal(3, account.tickets.value);
            Assert.Equal(100, account.spinGoldFee.value);
            Assert.Equal(new[] { "knife_default" }, account.knives.value);

            // Gold goes 300 - 120 = 180. Tickets go 3 - 3 + 2 = 2. The second knife_music award
            // adds no second entry.
            account.DecrementGold(120);
            account.DecrementTicket(3);
            account.AddAward(AwardDef.NewTicketAward(2));
            account.AddAward(AwardDef.NewKnifeAward("knife_music"));
            account.AddAward(AwardDef.NewKnifeAward("knife_music"));
            account.AddAward(AwardDef.NewBoxAward("box_wood"));
            account.SaveDataForLevel("level_1", new LevelData { stars = 2, seconds = 61 });

            // Spending more than is held fails and takes nothing.
            Assert.Throws<InvalidOperationException>(() => account.DecrementGold(181));
            Assert.Throws<InvalidOperationException>(() => account.DecrementTicket(3));
            Assert.Equal(180, account.gold.value);

            // A later launch reads the same account back, not the starting values.
            var again = new LocalAccount(storage);
            Assert.Equal(180, again.gold.value);
            Assert.Equal(2, again.tickets.value);
            Assert.Equal(new[] { "knife_default", "knife_music" }, again.knives.value);
            Assert.True(again.HasBox("box_wood"));
            Assert.False(again.HasCharacter("char_ninja"));
            Assert.Equal(61, again.GetDataForLevel("level_1").seconds);
            // A level never saved gives null, not an empty record.
            Assert.Null(again.GetDataForLevel("level_2"));
        }

        [Fact]
        public void ItemRepoReadsTheConfigAndRejectsAnUnknownKey()
        {
            // Storage is created first, as in the other tests, before Services.config is read.
            Services.Storage();
            var repo = new ItemRepo(Services.config);
            var dagger = repo.GetKnife("knife_dagger");
            Assert.Equal(ItemRarity.Rare, dagger.rarity);
            Assert.Equal(PriceType.Ticket, dagger.price.type);
            Assert.Equal(5, dagger.price.amount);
            // An award resolves to the item it grants, keyed as in the award.
            Assert.Equal("char_ninja", repo.GetItem(AwardDef.NewCharacterAward("char_ninja")).key);
            // A knife's key is no box.
            Assert.Throws<KeyNotFoundException>(() => repo.GetBox("knife_dagger"));
            Assert.Throws<KeyNotFoundException>(() => repo.GetKnife("knife_nope"));
        }

        [Fact]
        public void SafeIntsRoundTripMaskedAndAPartlyWrittenOneCountsAsAbsent()
        {
            var storage = Services.Storage();
            // A negative value and int.MaxValue both round trip.
            storage.SetSafeInt("gold", -123456789);
            storage.SetSafeInt("max", int.MaxValue);
            Assert.True(storage.HasSafeInt("gold"));
            Assert.Equal(-123456789, storage.GetSafeInt("gold", 0));
            Assert.Equal(int.MaxValue, storage.GetSafeInt("max", 0));
            // No part holds the plain low byte of the number.
            Assert.NotEqual(-123456789 & 0xFF, storage.GetInt("gold__i", 0));

            storage.SetInt("half__i", 1);
            // Writing only the "__i" part of "half" does not make a safe int, and an absent one
            // returns the given default of 77.
            Assert.False(storage.HasSafeInt("half"));
            Assert.Equal(77, storage.GetSafeInt("none", 77));
        }
    }
}

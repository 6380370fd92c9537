/*
 * Checks chest unlocks and the roulette against the shipped config, with storage, account, ads,
 * item repository and roulette registered in Locator. The chest test makes the game's chest
 * interactors by reflection, runs each unlock through its Future for one frame, and checks that
 * the award is never an item the account already owns. The roulette test reads the category and
 * slot weights and checks how a draw reweights the slots. It also checks that a second Roulette
 * over the same storage sees those weights, and it samples the weighted category draw.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.logic.roulette;
using Assets.game.model.roulette;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Switchers.Probability;
using DraneTro.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests.Logic
{
    public class ChestTests : EngineTest
    {
        [Fact]
        public void ChestsGiveTheirForcedFirstDropsThenOnlyItemsThePlayerLacks()
        {
            var storage = Services.Storage();
            var account = Services.Account(storage);
            DraneTro.Ads.AdMob.AdMobAdsService service;
            Services.NewAds(out service);
            service.Initialize();
            var repo = new ItemRepo(Services.config);
            Locator.Register(repo);
            Locator.Register(new Roulette(new RouletteDef(Services.config.GetRawNode("roulette")), storage));
            // The player owns every item but the two forced first drops and one rare box.
            var lacking = new[] { "knife_music", "box_police", "box_metal" };
            foreach (var knife in repo.GetKnives().Where(o => !lacking.Contains(o.key))) account.AddAward(AwardDef.NewKnifeAward(knife.key));
            foreach (var character in repo.GetCharacters()) account.AddAward(AwardDef.NewCharacterAward(character.key));
            foreach (var box in repo.GetBoxes().Where(o => !lacking.Contains(o.key))) account.AddAward(AwardDef.NewBoxAward(box.key));
            var wooden = Chest("Wooden");
            var golden = Chest("Golden");

            // While the player lacks them, every spin gives each chest's forced first drop.
            for (var i = 0; i < 3; i++)
            {
                // Three rounds show that the forced drop comes back on every spin while it is
                // still missing, not only on the first one.
                Assert.Equal("knife:knife_music", Unlock(wooden, account).ToString());
                Assert.Equal("box:box_police", Unlock(golden, account).ToString());
            }
            account.AddAward(AwardDef.NewKnifeAward("knife_music"));
            account.AddAward(AwardDef.NewBoxAward("box_police"));
            // Once the forced drops are owned, box_metal is the only item left to win, so any
            // other award that is not currency fails the assertion below.
            for (var i = 0; i < 40; i++)
            {
                var award = Unlock(i % 2 == 0 ? wooden : golden, account);
                if (award.type != AwardType.Gold && award.type != AwardType.Ticket)
                {
                    Assert.Equal("box:box_metal", award.ToString());
                    // After box_metal is owned, Unlock's ownership check fails if it drops again,
                    // so the later spins may give only gold or tickets.
                    account.AddAward(award);
                }
            }
        }

        // The interactors are internal to the game, so they are made by reflection.
        private static object Chest(string kind)
        {
            // The class is looked up by name in the game's assembly, so "Wooden" and "Golden" each
            // map to their own interactor, and the true argument lets Activator use a non-public
            // constructor.
            var type = typeof(Assets.game.logic.ads.Ads).Assembly.GetType("Assets.game.scenes.interators." + kind + "ChestInteractor");
            return Activator.CreateInstance(type, true);
        }

        // Watches the chest's rewarded ad and spins; the award is not given yet.
        private static AwardDef Unlock(object chest, IAccount account)
        {
            // Unlock is called by name with the level key because the interactor type is not
            // visible to the test.
            var future = (Future<AwardDef>)chest.GetType().GetMethod("Unlock").Invoke(chest, new object[] { "level_1" });
            AwardDef award = null;
            Exception error = null;
            future.Then(a => award = a).Catch(e => error = e);
            // One 0.02-second frame lets the rewarded ad finish and the Future settle before the
            // award is read.
            Frames.Step(0.02f);
            Assert.Null(error);
            Assert.NotNull(award);
            // An award without a key passes; a keyed award must be missing from the knives, the
            // characters and the boxes.
            Assert.True(award.awardKey == null || !Has(account, award), award + " is owned");
            return award;
        }

        private static bool Has(IAccount account, AwardDef award)
        {
            return account.HasKnife(award.awardKey) || account.HasCharacter(award.awardKey) || account.HasBox(award.awardKey);
        }

        [Fact]
        public void RouletteWeighsCategoriesAndSlotsAndKeepsItsDrawsInStorage()
        {
            var storage = Services.Storage();
            var def = new RouletteDef(Services.config.GetRawNode("roulette"));
            var roulette = new Roulette(def, storage);
            var categories = roulette.GetCategories().ToArray();
            Assert.Equal(9, categories.Length);
            Assert.Equal(new[] { "rare" }, categories.Single(c => c.type == "knife" && c.probability == 5).rarities);

            var gold = categories.Single(c => c.type == "gold");
            roulette.UpdateItemsAmounts(200);
            // With 200 as the base amount, the three gold slots pay 120, 200 and 400.
            Assert.Equal(new[] { 120, 200, 400 }, roulette.GetItems(gold).Select(o => o.amount.Get()));

            // A drawn slot goes back to its own weight; the others grow with each draw of the category.
            var slots = roulette.GetItems(gold).ToArray();
            Assert.Equal(new[] { 3f, 2f, 1f }, slots.Select(o => o.probability));
            gold.goods++;
            gold.RecalculateProbabilties(slots[0]);
            // Drawing slot 0 leaves it at 3, while the other two move from 2 and 1 to 4 and 2.
            Assert.Equal(new[] { 3f, 4f, 2f }, slots.Select(o => o.probability));
            // A fresh Roulette over the same storage reads 3, 4, 2, so the new weights were stored
            // and not only held in memory.
            var again = new Roulette(def, storage);
            Assert.Equal(new[] { 3f, 4f, 2f }, again.GetItems(again.GetCategories().Single(c => c.type == "gold")).Select(o => o.probability));

            // Categories are drawn by weight: gold is 40 of 100.
            var switcher = new ProbabilitySwitcher<RouletteCategory>();
            // A 40 percent weight over 10000 draws expects about 4000 golds, and the range allows
            // 300 either way.
            var golds = Enumerable.Range(0, 10000).Count(i => switcher.Switch(categories).type == "gold");
            Assert.InRange(golds, 3700, 4300);
        }
    }
}

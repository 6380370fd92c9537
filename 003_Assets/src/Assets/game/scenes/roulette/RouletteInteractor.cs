/*
 * Supplies the pieces that the base class's spin works with: the roulette from the Locator,
 * weighted pickers for categories and slots, and per item kind a set of candidates, a random
 * picker and an award builder. Candidates are items shown in the collection that the account does
 * not own yet.
 */
using System;
using System.Collections.Generic;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.logic.roulette;
using Assets.game.model.shared.award;
using Assets.game.scenes.interators;
using DraneTro.Async;
using DraneTro.Switchers;
using DraneTro.Switchers.Probability;
using DraneTro.Switchers.Random;
using DraneTro.Unity;

namespace Assets.game.scenes.roulette
{
    /// <summary>
    /// The main roulette: drops gold, tickets, or a collection item the player does not own yet.
    /// </summary>
    internal class RouletteInteractor : RouletteInteratorBase
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();

        /// <summary>
        /// Exposes the base Spin through this type; the returned future is the base's own.
        /// </summary>
        public new Future<AwardDef> Spin()
        {
            return base.Spin();
        }

        protected override Roulette CreateRoulette()
        {
            return Locator.Resolve<Roulette>();
        }

        protected override ISwitcher<RouletteCategory> CreateRouletteCategorySwitcher()
        {
            return new ProbabilitySwitcher<RouletteCategory>();
        }

        protected override ISwitcher<RouletteItem> CreateRouletteItemSwitcher()
        {
            return new ProbabilitySwitcher<RouletteItem>();
        }

        protected override ItemsCollection CreateCollection()
        {
            var collection = new ItemsCollection();
            // Getters and filters are passed as lambdas, so the repo and ownership are read
            // whenever Items calls them, not once here.
            collection.Add("knife", new Items(() => m_itemRepo.GetKnives(), def => def.visibleInCollection && !m_account.HasKnife(def)));
            collection.Add("character", new Items(() => m_itemRepo.GetCharacters(), def => def.visibleInCollection && !m_account.HasCharacter(def)));
            collection.Add("box", new Items(() => m_itemRepo.GetBoxes(), def => def.visibleInCollection && !m_account.HasBox(def)));
            return collection;
        }

        protected override Dictionary<string, ISwitcher<string>> CreateSwitchers()
        {
            // Keys match those of CreateCollection and CreateAwardBuilders; within a kind, one
            // candidate is picked at random.
            return new Dictionary<string, ISwitcher<string>>
            {
                { "knife", new RandomSwitcher<string>() },
                { "character", new RandomSwitcher<string>() },
                { "box", new RandomSwitcher<string>() },
            };
        }

        protected override Dictionary<string, Func<string, AwardDef>> CreateAwardBuilders()
        {
            // Method groups turn a drawn item key into an award of that kind: "knife" with key k
            // gives a Knife award whose ToString is "knife:k".
            return new Dictionary<string, Func<string, AwardDef>>
            {
                { "knife", AwardDef.NewKnifeAward },
                { "character", AwardDef.NewCharacterAward },
                { "box", AwardDef.NewBoxAward },
            };
        }
    }
}

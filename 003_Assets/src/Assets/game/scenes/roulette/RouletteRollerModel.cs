/*
 * Serves the tiles of the roulette strip. Roll stores the winning award, raises the roll event and
 * returns a future that OnRollEnd completes. GetRandomItem builds filler tiles from fresh roulette
 * draws, GetLastWinnedItem the tile for the stored award, and both take tile objects from a pool
 * that ReuseModel refills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.logic.roulette;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.views.roulette;
using DraneTro.Async;
using DraneTro.Switchers.Probability;
using DraneTro.Switchers.Random;
using DraneTro.Unity;

namespace Assets.game.scenes.roulette
{
    /// <summary>
    /// Feeds the roulette strip: passing tiles are drawn from the roulette with its own odds, the
    /// winning tile is the award given to Roll, and Roll completes when the strip stops.
    /// </summary>
    internal class RouletteRollerModel : IRouletteRollerModel
    {
        private readonly Roulette m_roulette = Locator.Resolve<Roulette>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ProbabilitySwitcher<RouletteCategory> m_categorySwitcher = new ProbabilitySwitcher<RouletteCategory>();
        private readonly ProbabilitySwitcher<RouletteItem> m_itemSwitcher = new ProbabilitySwitcher<RouletteItem>();
        private readonly RandomSwitcher<ItemDef> m_randomItemSwitcher = new RandomSwitcher<ItemDef>();
        /// <summary>
        /// Tiles given back through ReuseModel; CreateItem pops one before allocating, so a
        /// returned tile object is rewritten in place.
        /// </summary>
        private readonly Stack<RouletteRollerItemModel> m_pool = new Stack<RouletteRollerItemModel>();
        /// <summary>
        /// Set by Roll and read by GetLastWinnedItem; null until the first Roll.
        /// </summary>
        private AwardDef m_winned;
        private Completer m_rollEnd;

        public event Action roll;

        public Future Roll(AwardDef award)
        {
            m_winned = award;
            m_rollEnd = new Completer();
            // Taken before the event is raised, so the returned future belongs to this roll even
            // if a handler starts another Roll at once.
            var future = m_rollEnd.future;
            // With no strip listening there is nothing to wait for.
            if (roll != null) roll();
            else m_rollEnd.Complete();
            return future;
        }

        public IRouletteRollerItemModel GetRandomItem()
        {
            return CreateItem(GetRandomAward());
        }

        public IRouletteRollerItemModel GetLastWinnedItem()
        {
            return CreateItem(m_winned);
        }

        public void ReuseModel(IRouletteRollerItemModel model)
        {
            // The cast accepts only tiles this class made; any other implementation throws
            // InvalidCastException.
            m_pool.Push((RouletteRollerItemModel)model);
        }

        public void OnRollBegin()
        {
        }

        public void OnRollEnd()
        {
            m_rollEnd.Complete();
        }

        private RouletteRollerItemModel CreateItem(AwardDef award)
        {
            var item = m_pool.Count > 0 ? m_pool.Pop() : new RouletteRollerItemModel();
            item.reward.value = award;
            return item;
        }

        private AwardDef GetRandomAward()
        {
            // Hands the current gold spin fee to the roulette before each draw; by the fee_percent
            // rule, a slot of amount 2 with fee 50 stands for 100 gold.
            m_roulette.UpdateItemsAmounts(m_account.spinGoldFee.value);
            // Two-stage draw: a category first, then a slot within that category only.
            var category = m_categorySwitcher.Switch(m_roulette.GetCategories().ToArray());
            var item = m_itemSwitcher.Switch(m_roulette.GetItems(category).ToArray());
            switch (item.type)
            {
                case "knife": return AwardDef.NewKnifeAward(GetRandomItemKey(m_itemRepo.GetKnives(), item.rarity));
                case "character": return AwardDef.NewCharacterAward(GetRandomItemKey(m_itemRepo.GetCharacters(), item.rarity));
                case "box": return AwardDef.NewBoxAward(GetRandomItemKey(m_itemRepo.GetBoxes(), item.rarity));
                case "gold": return AwardDef.NewGoldAward(item.amount.Get());
                case "ticket": return AwardDef.NewTicketAward(item.amount.Get());
                // An "empty" slot or any type other than these five throws here.
                default: throw new Exception("Unknown award type " + item.type);
            }
        }

        private string GetRandomItemKey(ItemDef[] items, string rarity)
        {
            // The rarity string is parsed ignoring case; an unknown rarity throws.
            var rarityValue = ItemUtils.GetRarity(rarity);
            // Candidates are items shown in the collection with the slot's rarity, owned ones
            // included; these tiles are only for show, since the winning tile comes from Roll.
            return m_randomItemSwitcher.Switch(items.Where(o => o.visibleInCollection && o.rarity == rarityValue).ToArray()).key;
        }
    }
}

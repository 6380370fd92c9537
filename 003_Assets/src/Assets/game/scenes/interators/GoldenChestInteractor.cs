/*
 * Golden chest variant of the chest roulette. Its pool contains only items flagged
 * droppableFromGoldenChest that the account does not own yet. Roulette settings come from the
 * ChestGolden config node, with state kept in storage. Unlocking also reports an analytics event
 * for the level. The category and box switchers get an override for "box_police" that applies
 * while the account does not own that box.
 */
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.logic.roulette;
using Assets.game.model.item;
using Assets.game.model.roulette;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Storage;
using DraneTro.Switchers;
using DraneTro.Switchers.Probability;
using DraneTro.Switchers.Random;
using DraneTro.Unity;

namespace Assets.game.scenes.interators
{
    internal class GoldenChestInteractor : ChestInteractor
    {
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        private readonly IConfig m_config = Locator.Resolve<IConfig>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();

        public GoldenChestInteractor()
        {
        }

        public override Future<AwardDef> Unlock( string level )
        {
            return base.Unlock( level ).Then( () =>
            {
                // Sent only after the base unlock future succeeds, so a failed or refused ad
                // produces no event.
                m_analytics.WatchGoldenChestRewardedAd( level );
            } );
        }

        protected override ItemsCollection CreateCollection()
        {
            // The filters run against the account each time an item list is requested, so owned
            // items drop out of the pool.
            return new ItemsCollection
            {
                {
                    "knife",
                    new Items( () => m_itemRepo.GetKnives(), def => def.droppableFromGoldenChest && !m_account.HasKnife( def ) )
                },
                {
                    "character",
                    new Items( () => m_itemRepo.GetCharacters(), def => def.droppableFromGoldenChest && !m_account.HasCharacter( def ) )
                },
                {
                    "box",
                    new Items( () => m_itemRepo.GetBoxes(), def => def.droppableFromGoldenChest && !m_account.HasBox( def ) )
                },
            };
        }

        protected override Roulette CreateRoulette()
        {
            // A RouletteDef is rebuilt from the raw config node each time CreateRoulette is
            // called.
            var node      = m_config.GetRawNode( Defines.Config.ChestGolden );
            var rouletteDef = new RouletteDef( node );

            return new Roulette( rouletteDef, m_storage );
        }

        protected override ISwitcher<RouletteCategory> CreateRouletteCategorySwitcher()
        {
            var switcher = SwitcherOverride.From( base.CreateRouletteCategorySwitcher() );
            // Registers "box_police" for the Common rarity of the "box" category, on the condition
            // that the account does not have that box.
            AddCategoryOverride( switcher, "box", ItemRarity.Common, "box_police", id =>
            {
                return !m_account.HasBox( id );
            } );
            return switcher;
        }

        protected override ISwitcher<string> CreateBoxSwitcher()
        {
            var switcher = SwitcherOverride.From( base.CreateKnifeSwitcher() );
            AddItemOverride( switcher, "box_police", id =>
            {
                return !m_account.HasBox( id );
            } );
            return switcher;
        }
    }
}

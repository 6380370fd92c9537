/*
 * Configures the wooden chest roulette. It reads the roulette definition from the chest config
 * node and limits drops to chest-droppable knives, characters and boxes the account does not own
 * yet. It also forces the rare knife category and the knife_music key until the account owns that
 * knife. Unlock defers to the inherited flow and records the rewarded-ad analytics event after it
 * completes.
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
using DraneTro.Switchers;
using DraneTro.Unity;

namespace Assets.game.scenes.interators
{
    internal class WoodenChestInteractor : ChestInteractor
    {
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly DraneTro.Storage.IStorage m_storage = Locator.Resolve<DraneTro.Storage.IStorage>();
        private readonly IConfig m_config = Locator.Resolve<IConfig>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();

        public WoodenChestInteractor()
        { }

        public override Future<AwardDef> Unlock(string level)
        {
            return base
                .Unlock(level)
                .Then(() => m_analytics.WatchWoodenChestRewardedAd(level));
        }

        /// <summary>
        /// Each filter excludes items the account already owns. Once a rarity's pool becomes empty,
        /// Spin skips the categories and items that need it.
        /// </summary>
        protected override ItemsCollection CreateCollection()
        {
            var collection = new ItemsCollection();
            collection.Add("knife", new Items(() => m_itemRepo.GetKnives(), def => def.droppableFromChest && !m_account.HasKnife(def)));
            collection.Add("character", new Items(() => m_itemRepo.GetCharacters(), def => def.droppableFromChest && !m_account.HasCharacter(def)));
            collection.Add("box", new Items(() => m_itemRepo.GetBoxes(), def => def.droppableFromChest && !m_account.HasBox(def)));
            return collection;
        }

        /// <summary>
        /// Runs from the base constructor; m_config and m_storage are field initializers and are
        /// already set by then.
        /// </summary>
        protected override Roulette CreateRoulette()
        {
            var node = m_config.GetRawNode(Defines.Config.Chest);
            var def = new RouletteDef(node);
            return new Roulette(def, m_storage);
        }

        /// <summary>
        /// The category and key overrides work as a pair. The category override forces a rare knife
        /// drop, and the knife switcher override then resolves that drop to knife_music.
        /// </summary>
        protected override ISwitcher<RouletteCategory> CreateRouletteCategorySwitcher()
        {
            var switcher = SwitcherOverride.From(base.CreateRouletteCategorySwitcher());
            RouletteInteratorBase.AddCategoryOverride(switcher,
                "knife", ItemRarity.Rare, "knife_music",
                knife => !m_account.HasKnife(knife));

            return switcher;
        }

        protected override ISwitcher<string> CreateKnifeSwitcher()
        {
            var switcher = SwitcherOverride.From(base.CreateKnifeSwitcher());
            RouletteInteratorBase.AddItemOverride(switcher,
                "knife_music",
                knife => !m_account.HasKnife(knife));

            return switcher;
        }
    }
}

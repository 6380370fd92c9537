/*
 * Describes one roulette cell from a mutable award. Its type key, localized amount, rarity key and
 * sprite are function atoms that follow whichever award is currently set. Knife, character and box
 * awards look up their entry in the item repo; every other type uses the "default" rarity and no
 * sprite.
 */
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.views.roulette;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.roulette
{
    class RouletteRollerItemModel : IRouletteRollerItemModel
    {
        readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();

        public RouletteRollerItemModel()
        {
            // Starts empty. Every derived atom reads fields of reward.value, so a reward has to be
            // set before any of them is read.
            reward = Atom.Value<AwardDef>(null);

            type = Atom.Func(() => AwardUtils.GetAwardTypeKey(reward.value.type));
            amount = Atom.Func(() => "ROULETTE_AMOUNT".Localize("num", reward.value.amount));
            // Each of the three types is looked up in its own repo table by awardKey.
            itemRarity = Atom.Func(() => reward.value.type == AwardType.Knife ? ItemUtils.GetRarityKey(m_itemRepo.GetKnife(reward.value.awardKey).rarity)
                : reward.value.type == AwardType.Character ? ItemUtils.GetRarityKey(m_itemRepo.GetCharacter(reward.value.awardKey).rarity)
                : reward.value.type == AwardType.Box ? ItemUtils.GetRarityKey(m_itemRepo.GetBox(reward.value.awardKey).rarity)
                : "default");
            itemSprite = Atom.Func(() => reward.value.type == AwardType.Knife ? m_resources.LoadSprite(m_itemRepo.GetKnife(reward.value.awardKey).icon)
                : reward.value.type == AwardType.Character ? m_resources.LoadSprite(m_itemRepo.GetCharacter(reward.value.awardKey).icon)
                : reward.value.type == AwardType.Box ? m_resources.LoadSprite(m_itemRepo.GetBox(reward.value.awardKey).icon)
                : null);
        }

        public IMutableAtom<AwardDef> reward { get; private set; }
        public IAtom<string> itemRarity { get; private set; }
        public IAtom<Sprite> itemSprite { get; private set; }
        public IAtom<string> amount { get; private set; }
        public IAtom<string> type { get; private set; }
    }    
}

/*
 * Turns a PriceDef into a yes/no purchasability answer or into display text, using the ad store,
 * the purchase store and the item repository. It also turns an AwardDef into text describing what
 * unlocks it. Unknown price types throw ArgumentException in both price methods.
 */
using System;
using Assets.game.logic.adsStore;
using Assets.game.logic.itemRepo;
using Assets.game.logic.quests;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Unity;

namespace Assets.game.scenes.helpers
{
  internal class PriceHelper
    {
        private readonly AdsStore m_adsStore = Locator.Resolve<AdsStore>();
        private readonly IStore m_store = Locator.Resolve<IStore>();
        private readonly Quests m_quests = Locator.Resolve<Quests>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();

        public PriceHelper()
      {
      }

        /// <summary>
        /// Only PriceType.None is unbuyable; the four real price kinds all return true regardless
        /// of itemKey.
        /// </summary>
        public bool CanBuy( string itemKey, PriceDef priceDef )
      {
        switch ( priceDef.type )
        {
          case PriceType.None:
            return false;
          case PriceType.Real:
          case PriceType.Ads:
          case PriceType.Gold:
          case PriceType.Ticket:
            return true;
          default:
            throw new ArgumentException( "Unknown price type " + priceDef.type );
        }
      }

        public string GetLocalizedPrice( string itemKey, PriceDef priceDef )
      {
        switch ( priceDef.type )
        {
          case PriceType.Gold:
            int goldAmount = priceDef.amount;
            return Localization.Localize( "PRICE_GOLD", "num", goldAmount );
          case PriceType.Ticket:
            int ticketAmount = priceDef.amount;
            return Localization.Localize( "PRICE_TICKET", "num", ticketAmount );
          case PriceType.Ads:
            // Ad prices show how many views are still left for this item according to AdsStore,
            // not the total amount.
            int left = m_adsStore.Left( itemKey, priceDef.amount );
            return Localization.Localize( "PRICE_ADS", "num", left );
          case PriceType.Real:
            // An already owned store product shows restore text instead of a price. A missing
            // store price (null) shows unavailable text.
            if ( m_store.HasProduct( itemKey ) )
            {
              return Localization.Localize( "KNIFE_RESTORE" );
            }
            string price = m_store.GetProductPrice( itemKey );
            if ( price == null )
            {
              return Localization.Localize( "PRICE_UNAVAILABLE" );
            }
            return price;
          case PriceType.None:
            return string.Empty;
          default:
            throw new ArgumentException( "Unknown price type " + priceDef.type );
        }
      }

      public string GetLocalizedRequirement(AwardDef awardDef)
      {
        // Knives, characters and boxes that have a price of their own need no requirement text, so
        // they return an empty string. Other awards show either the quest number that grants them
        // or the nothing-required text.
        if ( awardDef.type == AwardType.Knife && m_itemRepo.GetKnife(awardDef.awardKey).price.type != PriceType.None)
          return string.Empty;
        if ( awardDef.type == AwardType.Character && m_itemRepo.GetCharacter(awardDef.awardKey).price.type != PriceType.None)
          return string.Empty;
        if ( awardDef.type == AwardType.Box && m_itemRepo.GetBox(awardDef.awardKey).price.type != PriceType.None)
          return string.Empty;

        if (m_quests.IsQuestExtraAward(awardDef, out string num))
          return Localization.Localize( "COLLECTION_QUEST_REQUIRED", "num", num );
        return Localization.Localize( "COLLECTION_NOTHING_REQUIRED");
      }
  }
}

/*
 * Builds the clickable view models for collection items (knives, characters and boxes) and handles
 * what a click does: activating an owned item or starting a purchase. CreateKnife, CreateCharacter
 * and CreateBox each wrap the item's key in an AwardDef and pass it to CreateItem. The three
 * private helpers pick the matching account call by award type. A purchase runs as a Future chain
 * that executes BuyItemCommand, logs analytics by price type, and then may invoke the caller's
 * callback.
 */
using System;
using DraneTro.Arch.View;
using Assets.game.logic.account;
using Assets.game.model.shared.award;
using Assets.game.scenes.helpers;
using Assets.game.views.collection;
using DraneTro.Async;
using Assets.game.logic.analytics;
using Assets.game.model.item;
using Assets.game.model.shared.price;
using Assets.game.scenes.commands;
using UnityEngine;

namespace Assets.game.scenes.collection
{
    internal abstract class BaseItemCollectionScene<TView, TModel> : SingleViewScene<TView, TModel> where TView : IView<TModel>
    {
        /// <summary>
        /// Resolved once, when the scene is constructed, and shared by the state, ownership and
        /// activation checks below.
        /// </summary>
        private readonly IAccount m_account = DraneTro.Unity.Locator.Resolve<IAccount>();
        private readonly PriceHelper m_priceHelper = new PriceHelper();
        private readonly DraneTro.resources.ResourcesService m_resources = DraneTro.Unity.Locator.Resolve<DraneTro.resources.ResourcesService>();
        private readonly IAnalytics m_analytics = DraneTro.Unity.Locator.Resolve<IAnalytics>();

        protected BaseItemCollectionScene()
        {
        }

        /// <summary>
        /// Supports only Box, Character and Knife; any other award type throws ArgumentException,
        /// as do HasItem and ActivateItem.
        /// </summary>
        private bool IsItemActive(AwardDef award)
        {
            switch (award.type)
            {
                case AwardType.Box: return m_account.activeBox.value == award.awardKey;
                case AwardType.Character: return m_account.activeCharacter.value == award.awardKey;
                case AwardType.Knife: return m_account.activeKnife.value == award.awardKey;
                default: throw new ArgumentException("Unexpected award type " + award.type);
            }
        }

        private bool HasItem(AwardDef award)
        {
            switch (award.type)
            {
                case AwardType.Box: return m_account.HasBox(award.awardKey);
                case AwardType.Character: return m_account.HasCharacter(award.awardKey);
                case AwardType.Knife: return m_account.HasKnife(award.awardKey);
                default: throw new ArgumentException("Unexpected award type " + award.type);
            }
        }

        private void ActivateItem(AwardDef award)
        {
            switch (award.type)
            {
                case AwardType.Box: m_account.ActivateBox(award.awardKey); break;
                case AwardType.Character: m_account.ActivateCharacter(award.awardKey); break;
                case AwardType.Knife: m_account.ActivateKnife(award.awardKey); break;
                default: throw new ArgumentException("Unexpected award type " + award.type);
            }
        }

        /// <summary>
        /// Built through Cached under the key "Item" and the item def; the state, price, rarity,
        /// icon and requirement values are each wrapped in Atom.Func so the view reads them through
        /// atoms instead of fixed values.
        /// </summary>
        private IHasKey CreateItem(ItemDef itemDef, AwardDef itemAward, Action onClick)
        {
            return Cached("Item", itemDef, def =>
            {
                var key = (Key) def.key;
                
                var price = Atom.Func(() => m_priceHelper.GetLocalizedPrice(def.key, def.price));

                return new CollectionKnifeViewModel(key, Atom.Func(() =>
                {
                    // Active is checked before ownership, so an item that is both active and owned
                    // shows Active rather than Revealed.
                    if (IsItemActive(itemAward))
                        return KnifeState.Active;
                    
                    if (HasItem(itemAward)) 
                        return KnifeState.Revealed;
                    
                    // Not owned but affordable: ad-priced items get LockedAdsBuy and every other
                    // price type gets LockedBuy; if the item can't be bought, it falls through to
                    // LockedRequirement.
                    if (m_priceHelper.CanBuy(def.key, def.price))
                        return def.price.type == PriceType.Ads ? KnifeState.LockedAdsBuy : KnifeState.LockedBuy;

                    return KnifeState.LockedRequirement;
                }), price, Atom.Func(() => ItemUtils.GetRarityKey(def.rarity)), Atom.Func(() => m_resources.LoadSprite(def.icon)), 
                    Atom.Func(() => m_priceHelper.GetLocalizedRequirement(itemAward)), 
                    () =>
                    {
                        // Owned items are activated and the callback fires at once; unowned items
                        // go to TryToBuyItem only when CanBuy is true, and otherwise the click
                        // does nothing.
                        if(HasItem(itemAward))
                        {
                            ActivateItem(itemAward);
                            onClick?.Invoke();
                        }
                        else if (m_priceHelper.CanBuy(def.key, def.price))
                        {
                            TryToBuyItem(def, itemAward, onClick);
                        }
                    });
            });
        }

        protected IHasKey CreateKnife(ItemDef itemDef, Action onClick)
        {
            return CreateItem(itemDef, AwardDef.NewKnifeAward(itemDef.key), onClick);
        }
        
        
        protected IHasKey CreateCharacter(ItemDef itemDef, Action onClick)
        {
            return CreateItem(itemDef, AwardDef.NewCharacterAward(itemDef.key), onClick);
        }
        
        protected IHasKey CreateBox(ItemDef itemDef, Action onClick)
        {
            return CreateItem(itemDef, AwardDef.NewBoxAward(itemDef.key), onClick);
        }
        
        /// <summary>
        /// Starts from an already-resolved Future.Value() so the buy command runs as the first step
        /// of the chain.
        /// </summary>
        protected virtual Future TryToBuyItem(ItemDef def, AwardDef award, Action onClick)
        {
            return Future.Value()
                .Then(() => context.ExecuteCommand<BuyItemCommandResult>(new BuyItemCommand(def.key, def.price, new[] { award })))
                .Then(result =>
                {
                    // Price types not listed here log no analytics event; Gold and Ticket share
                    // the BuyItem event.
                    switch (def.price.type)
                    {
                        case PriceType.Ads: m_analytics.WatchCollectionRewardedAd(def.key, def.rarity); break;
                        case PriceType.Gold:
                        case PriceType.Ticket: m_analytics.BuyItem(def.key, def.rarity); break;
                        case PriceType.Real: m_analytics.PurchaseItem(def.key, def.rarity); break;
                    }
                })
                .Then(result =>
                {
                    // onClick runs only when the command reports Full; any other result leaves the
                    // callback uncalled.
                    if (result == BuyItemCommandResult.Full)
                        onClick?.Invoke();
                });
        }
    }
}

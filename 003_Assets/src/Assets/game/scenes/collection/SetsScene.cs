/*
 * Builds the screen that lists item sets, with one panel per set and one tile per item. The
 * constructor gets a cached list model, wraps it in a view model and creates the view. Each panel
 * model is cached per set definition and built from function atoms that query the account and the
 * sets interactor, so owned counts and reveal state come from current data. A panel's tiles are
 * its items looked up in ItemRepo by type, followed by one bonus tile. That tile shows the reward
 * once the set is grabbed; before that it is a locked tile whose grab click grants the reward,
 * opens the grab popup, marks the set grabbed and reports analytics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.model.item;
using Assets.game.model.itemSet;
using Assets.game.model.shared.award;
using Assets.game.scenes.interators;
using Assets.game.views.collection;
using Assets.game.views.sets;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.collection
{
    internal class SetsScene:BaseItemCollectionScene<SetsView,ISetsViewModel>
    {

        /// <summary>
        /// Handed to every knife, box and character tile this scene creates.
        /// </summary>
        private Action onChoice;
        private readonly ItemSetsRepo m_itemSetsRepo = Locator.Resolve<ItemSetsRepo>();
        private readonly SetsInteractor m_SetsInteractor = Locator.Resolve<SetsInteractor>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();

        public SetsScene(Action onChoice,Transform parent = null)
        {
            this.onChoice = onChoice;
            // The list model is built first because the view model takes it, and CreateView needs
            // the view model.
            var viewModel = new SetsViewModel(CreatSetsListModel());
            SetHeader(new HeaderState { back = false, gold = true, ticket = true, settings = true,footer = true });
            CreateView(Defines.UI.Sets, viewModel, parent);
        }

        private ICollectionViewModel CreatSetsListModel()
        {
            // Sort key: grabbed sets get 1000 and go last, collected but not grabbed sets get -1
            // and go first, and the rest sort by missing items. For example, a 5-item set with 3
            // owned gets 2 and comes before a 6-item set with 2 owned, which gets 4. The sort runs
            // inside the AtomPull delegate, so each evaluation reads current ownership.
            return Cached("SetsListModel", () => new CollectionViewModel(
                new AtomPull<IHasKey[]>(() =>
                    (from set in m_itemSetsRepo.GetItemsSets()
                        orderby (m_SetsInteractor.IsGrabbed(set).value)?1000 : ((m_SetsInteractor.IsCollected(set).value)? -1 : (set.items.Length - set.items.Count(o => HasItemOfType(o))))
                        select CreateSetPanelModel(set)).ToArray()),
                SetsItemViewResolver.Instance));
        }

        /// <summary>
        /// The scene keeps its state while paused.
        /// </summary>
        protected override void OnPause()
        {
        }

        /// <summary>
        /// Maps a set entry to the account check for its type. Any other type throws
        /// ArgumentException, which also breaks the list sort and the panel counts that call this
        /// method.
        /// </summary>
        private bool HasItemOfType(ItemSetTypeDef item)
        {
            switch (item.type)
            {
                case ItemSetType.KNIFE:
                    return m_account.HasKnife(item.key);
                case ItemSetType.BOX:
                    return m_account.HasBox(item.key);
                case ItemSetType.CHAR:
                    return m_account.HasCharacter(item.key);
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Cached per ItemSetDef, so the same definition returns the same panel model.
        /// </summary>
        private IHasKey CreateSetPanelModel(ItemSetDef itemSetDef)
        {
            return Cached("SetsPanelModelsCache", itemSetDef,
                (def) =>
                {
                    // Both counts are functions rather than fixed numbers, so the "3/5" text (3
                    // owned of 5) is recomputed from the account on each evaluation.
                    IAtom<int> revealedCount = Atom.Func(() => def.items.Count(o => HasItemOfType(o)));
                    IAtom<int> totalCount = Atom.Func(() => def.items.Length);
                    // The formatted string is passed as the model's key.
                    return new SetsPanelViewModel($"KNIVES SET {def.key}")
                    {
                        title = Atom.Func(() => DraneTro.Localization.Localization.Localize(def.name)),
                        revealed = Atom.Func(() => m_SetsInteractor.IsGrabbed(def.key).value),
                        revealedTitle = Atom.Func(() => revealedCount.value + "/" + totalCount.value),
                        preview = Atom.Func(()=>m_resources.LoadSprite(def.preview)),
                        items = Atom.Func(
                            () =>
                            {
                                // Each set entry is resolved to its ItemDef through the repo
                                // getter for its type and then turned into a tile.
                                var itemModels = def.items.Select(
                                    item =>
                                    {
                                        switch (item.type)
                                        {
                                            case ItemSetType.KNIFE:
                                                return new KeyValuePair<ItemSetType, ItemDef>(item.type,m_itemRepo.GetKnife(item.key));
                                            case ItemSetType.BOX:
                                                return new KeyValuePair<ItemSetType, ItemDef>(item.type,m_itemRepo.GetBox(item.key));
                                            case ItemSetType.CHAR:
                                                return new KeyValuePair<ItemSetType, ItemDef>(item.type,m_itemRepo.GetCharacter(item.key));
                                            default:
                                                throw new ArgumentException();
                                        }
                                    }).Select(
                                    o => CreateItemViewModel(o.Key,o.Value));
                                // The bonus tile depends on grab state: the real reward once
                                // grabbed, otherwise the locked bonus tile.
                                var bonusModel = m_SetsInteractor.IsGrabbed(def.key).value? CreateSetUnlockedAwardItemModel(def) : CreateSetLockedAwardItemModel(def);
                                // The bonus tile is added after the item tiles.
                                return itemModels.Union(new[] {bonusModel}).ToArray();
                            })
                    };
                });
        }

        /// <summary>
        /// Because of the `as` casts, the result is null if the created model does not implement
        /// ICollectionKnifeViewModel.
        /// </summary>
        private IHasKey CreateItemViewModel(ItemSetType type,ItemDef item)
        {
            ICollectionKnifeViewModel result = null;
            switch (type)
            {
                case ItemSetType.KNIFE:
                    result = CreateKnife(item,onChoice) as ICollectionKnifeViewModel;
                    break;
                case ItemSetType.BOX:
                    result = CreateBox(item, onChoice) as ICollectionKnifeViewModel;
                    break;
                case ItemSetType.CHAR:
                    result = CreateCharacter(item, onChoice) as ICollectionKnifeViewModel;
                    break;
                default:
                    throw new ArgumentException("Unknown item set type " + type);

            }
            return result;
        }

        /// <summary>
        /// Shows the reward itself. Gold and Ticket become a currency tile with the amount and the
        /// award type key. Knife, box and character rewards are looked up by awardKey and shown as
        /// the normal item tile.
        /// </summary>
        private IHasKey CreateSetUnlockedAwardItemModel(ItemSetDef def)
        {
            switch (def.reward.type)
            {
                case AwardType.Gold:
                case AwardType.Ticket:
                    return new CollectionCurrencyViewModel($"CURRENCY BONUS type {def.reward.type} amount {def.reward.amount}")
                    {
                        amount = Atom.Value(def.reward.amount),
                        type = Atom.Value(AwardUtils.GetAwardTypeKey(def.reward.type))
                    };
                case AwardType.Knife:
                    var knifeData = m_itemRepo.GetKnife(def.reward.awardKey);
                    return CreateKnife(knifeData,onChoice);
                case AwardType.Box:
                    var boxData = m_itemRepo.GetBox(def.reward.awardKey);
                    return CreateBox(boxData, onChoice);
                case AwardType.Character:
                    var charData = m_itemRepo.GetCharacter(def.reward.awardKey);
                    return CreateCharacter(charData, onChoice);
                default:
                    throw new ArgumentException("Unknown set award type " + def.reward.type);
            }
        }

        /// <summary>
        /// The tile is revealed once the set is collected. Its grab click then claims the reward.
        /// </summary>
        private IHasKey CreateSetLockedAwardItemModel(ItemSetDef def)
        {
            return new CollectionBonusViewModel("LOCKED BONUS")
            {
                revealed = Atom.Func(()=>m_SetsInteractor.IsCollected(def.key).value),
                onGrabClick = () =>
                {
                    var addAwardToAccount = new Action(() => m_account.AddAward(def.reward));
                    var openGrabFuture = new Func<Future>(() =>
                    {
                        var title = DraneTro.Localization.Localization.Localize("YOUR_AWARD");
                        return router.OpenGrab(title,def.reward,true);
                    });
                    var grabChain = Future.Value();
                    // For item rewards, the award is added to the account before the popup opens.
                    // For currency, the popup opens first and the award is added through
                    // WhenComplete.
                    if (def.reward.type == AwardType.Box||def.reward.type == AwardType.Character||def.reward.type == AwardType.Knife)
                    {
                        grabChain = grabChain.Then(addAwardToAccount).Then(openGrabFuture);
                    }
                    else
                    {
                        grabChain = grabChain.Then(openGrabFuture).WhenComplete(addAwardToAccount);
                    }
                    // The set is marked grabbed only after the award step, and analytics is
                    // reported after that.
                    grabChain.Then(() =>
                    {
                        m_account.GrabSet(def.key);
                    }).Then(() =>
                    {
                        m_analytics.GrabCollectionReward(def.key);
                    });
                },
				onInfoClick = () => {
					// The info button shows a one-button alert explaining the collection bonus.
					var title = DraneTro.Localization.Localization.Localize("COLLECTIONBONUS_TITLE");
					var desc = DraneTro.Localization.Localization.Localize("COLLECTIONBONUS_DESC");
					var okTitle = DraneTro.Localization.Localization.Localize("COLLECTIONBONUS_OK");

					router.Alert(title, desc, true, okTitle);
				}
            };
        }
    }

	/// <summary>
	/// Returns the set panel prefab for set panel models and null for any other model.
	/// </summary>
	internal class SetsItemViewResolver : IViewResolver {

        public static readonly IViewResolver Instance = new SetsItemViewResolver();

        public string Resolve(IHasKey model)
        {
            if (model is ISetsPanelViewModel) {
                return Defines.UI.SetsPanel;
            }
            return null;
        }
    }

}

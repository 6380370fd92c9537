/*
 * View models for the store screen's grid. StoreModel builds the item list: three fixed cards for
 * no-ads, the ads-time bonus and the starter pack, then one StorePurchaseModel per StoreRepo item.
 * StoreBonusModel shows the bonus's remaining time and readiness, and its Open grabs the bonus
 * award. The three StoreGod models are developer buttons on the DEV ActionButton template. They
 * toggle ads, toggle the current starter pack, or skip the bonus timer.
 */
namespace Assets.game.scenes.store {

    using DraneTro.Async;
    using Assets.game.logic.adsTimeBonus;
    using Assets.game.scenes.commands;
    using Assets.game.views.store;
    using Assets.game.views.store.items;
    using DraneTro.Arch.View;
    using DraneTro.Arch.View.Primitives;
    using DraneTro.Localization;
    using DraneTro.Unity;
    using System;
    using System.Linq;

    [AttachView("prefabs/store/Bonus Item Template")]
    public class StoreBonusModel : ViewModel, IStoreBonusModel {
        readonly AdsTimeBonus m_bonus = Locator.Resolve<AdsTimeBonus>();

        public StoreBonusModel(Key key) : base(key) { }

        #region VIEW_MODEL_STATE
        IAtom<string> m_timeMem;
        public string time {
            get {
                return Atom.Of(ref m_timeMem, () => {
                    var left = m_bonus.timeLeft.value;
                    // TotalHours, truncated by the cast, keeps whole days in the hour count, so 1
                    // day 2 h 5 min gives 26. Minutes and Seconds hold only the parts below the
                    // hour and below the minute.
                    var hour = (int)left.TotalHours;
                    var min = left.Minutes;
                    var sec = left.Seconds;
                    // The largest nonzero unit picks the format. 26 h 5 min gives TIME_H_M with
                    // seconds dropped, 4 min 30 s gives TIME_M_S, and 45 s gives TIME_S.
                    if (hour >= 1) {
                        return Localization.Localize("TIME_H_M", "hour", hour, "min", min);
                    } else if (min >= 1) {
                        return Localization.Localize("TIME_M_S", "min", min, "sec", sec);
                    } else {
                        return Localization.Localize("TIME_S", "sec", sec);
                    }
                });
            }
        }

        public bool isReady {
            get {
                return m_bonus.hasBonus.value;
            }

        }
        #endregion

        #region VIEW_MODEL_LOGIC
        public void Open() {
            var cmd = new GrabAdsTimeBonusAwardCommand();
            // Only OperationCanceledException is caught here. Other exceptions stay in the
            // returned future, which is not kept.
            cmd.Execute().Catch<OperationCanceledException>(ex => {
                // do nothing
            });
        }
        #endregion

    }

    [AttachView("prefabs/store/DEV ActionButton Template")]
    public class StoreGodAdsToggleModel : ViewModel, IActionButtonModel {
        public StoreGodAdsToggleModel(Key key) : base(key) { }

        #region IActionButtonModel
        public StoreActionType type {
            get {
                return StoreActionType.DEV_Button;
            }
        }

        public ITextButton action {
            get {
                // The button's tap flips the account's ads flag, then calls CheckBanner on the Ads
                // service, which is resolved at tap time.
                return Atom.Of(ref m_actionMem, () => new TextButton(text: Atom.Value("toggle ads"), onTap: () => {
                    if (m_account.adsDisabled.value) {
                        m_account.EnableAds();
                    } else {
                        m_account.DisableAds();
                    }
                    Locator.Resolve<logic.ads.Ads>().CheckBanner();
                }));
            }
        }
        #endregion

        readonly logic.account.IAccount m_account = Locator.Resolve<logic.account.IAccount>();
        IAtom<ITextButton> m_actionMem;
    }

    [AttachView("prefabs/store/DEV ActionButton Template")]
    public class StoreGodStarterpackRenewModel : ViewModel, IActionButtonModel {
        public StoreGodStarterpackRenewModel(Key key) : base(key) { }

        #region IActionButtonModel
        public StoreActionType type {
            get {
                return StoreActionType.DEV_Button;
            }
        }

        public ITextButton action {
            get {
                // Each tap hides the current starter pack if it is active, and renews it
                // otherwise.
                return Atom.Of(ref m_actionAtom, () => new TextButton(text: Atom.Value("toggle starter"), onTap: () => {
                    if (m_starterpack.isCurrentActive) {
                        m_starterpack.Hide();
                    } else {
                        m_starterpack.Renew();
                    }
                }));
            }
        }
        #endregion

        readonly logic.starterpack.Starterpack m_starterpack = Locator.Resolve<logic.starterpack.Starterpack>();
        IAtom<ITextButton> m_actionAtom;
    }

    [AttachView("prefabs/store/DEV ActionButton Template")]

    public class StoreGodBonusRenewModel : ViewModel, IActionButtonModel {
        public StoreGodBonusRenewModel(Key key) : base(key) { }

        #region IActionButtonModel
        public StoreActionType type {
            get {
                return StoreActionType.DEV_Button;
            }
        }

        public ITextButton action {
            get {
                return Atom.Of(ref m_actionButton, () => new TextButton(text: Atom.Value("skip bonus"), onTap: () => {
                    m_bonus.SkipTimer();
                }));
            }
        }
        #endregion

        readonly AdsTimeBonus m_bonus = Locator.Resolve<AdsTimeBonus>();
        IAtom<ITextButton> m_actionButton;
    }


    public class StoreModel : IStoreModel {

        #region IStoreModel
        public ICollectionViewModel grid {
            get {
                return Atom.Of(ref m_gridMem, () => new CollectionViewModel(items: () => {
                    var items = Enumerable.Empty<IHasKey>();

                    // Union yields the first sequence before the second, so the three fixed cards
                    // always lead, followed by the store items in repository order. Items equal
                    // under default equality would appear once.
                    items = items.Union(new IHasKey[] {
                        new StoreNoAdsModel("no-ads"),
                        new StoreBonusModel("bonus"),
                        new StoreStarterpackModel("starterpack")
                    });
                    // The index is the item's position in StoreRepo.items, and it later picks the
                    // item's prefab. The third item gets index 2 and the Purchase C template.
                    items = items.Union(
                        m_storeRepo.items.Select((item, index) => new StorePurchaseModel(item.key, item, index)));

                    // ToArray runs the lazy Union chain once, so each evaluation of this function
                    // creates its models a single time.
                    return items.ToArray();
                }));
            }
        }
        #endregion

        #region State
        readonly logic.storeRepo.StoreRepo m_storeRepo = Locator.Resolve<logic.storeRepo.StoreRepo>();
        #endregion

        IAtom<ICollectionViewModel> m_gridMem;
    }
}

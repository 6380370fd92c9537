/*
 * View model for the store's starter pack card, showing the time left on the active pack and its
 * localized real-money price. Buy only opens the starter pack scene, where the purchase itself is
 * handled. The card is visible only while the current pack is active and the account lacks at
 * least one of its knife, box or character awards.
 */
namespace Assets.game.scenes.store {
    using DraneTro.Async;
    using Assets.game.logic.account;
    using Assets.game.logic.starterpack;
    using Assets.game.model.shared.award;
    using Assets.game.model.shared.price;
    using Assets.game.scenes.helpers;
    using Assets.game.views.store.items;
    using DraneTro.Arch.View;
    using DraneTro.Localization;
    using DraneTro.Unity;
    using System.Linq;

    [AttachView("prefabs/store/Starterpack Item Template")]
    public class StoreStarterpackModel : ViewModel, IStoreStarterpackModel {
        readonly Starterpack m_starterpack = Locator.Resolve<Starterpack>();
        readonly IAccount m_account = Locator.Resolve<IAccount>();
        readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();
        readonly PriceHelper m_priceHelper = new PriceHelper();

        public StoreStarterpackModel(Key key) : base(key) { }

        #region IStoreStarterpackModel
        public string timeLeft {
            get {
                return Atom.Of(ref m_timeLeftMem, () => {
                    // An inactive pack gives an empty string, not a zero time.
                    if (!m_starterpack.isCurrentActive) return string.Empty;

                    var left = m_starterpack.currentActiveTimeLeft;
                    var hour = (int)left.TotalHours;
                    var min = left.Minutes;
                    var sec = left.Seconds;
                    // These are the same thresholds as the bonus timer. 26 h 5 min gives TIME_H_M
                    // and 4 min 30 s gives TIME_M_S. All three values are passed, so whichever key
                    // is chosen finds its placeholders.
                    var key = hour >= 1 ? "TIME_H_M" : min >= 1 ? "TIME_M_S" : "TIME_S";

                    return Localization.Localize(key, "hour", hour, "min", min, "sec", sec);
                });
            }
        }

        public string price {
            get {
                return Atom.Of(ref m_priceMem, () => {
                    return m_priceHelper.GetLocalizedPrice(m_starterpack.currentItem.key, PriceDef.NewReal());
                });
            }
        }

        public bool visible {
            get {
                return Atom.Of(ref m_visibleMem, () => {
                    // если не активен, то нет
                    if (!m_starterpack.isCurrentActive) return false;

                    // получаем доступные награды
                    var knife = m_starterpack.currentItem.awards.FirstOrDefault(o => o.type == AwardType.Knife);
                    var box = m_starterpack.currentItem.awards.FirstOrDefault(o => o.type == AwardType.Box);
                    var character = m_starterpack.currentItem.awards.FirstOrDefault(o => o.type == AwardType.Character);

                    // An award type missing from the pack counts as owned. With the knife owned,
                    // no box, and the character not owned, the card is visible. A pack holding
                    // only a knife hides once that knife is owned.
                    var knifeOwned = knife == null || m_account.HasKnife(knife.awardKey);
                    var boxOwned = box == null || m_account.HasBox(box.awardKey);
                    var characterOwned = character == null || m_account.HasCharacter(character.awardKey);

                    return !(knifeOwned && boxOwned && characterOwned);
                });
            }
        }

        public void Buy() {
            m_router.OpenStarterpack();
        }

        #endregion

        #region  VIEW_MODEL_STATE
        IAtom<string> m_timeLeftMem;
        IAtom<string> m_priceMem;
        IAtom<bool> m_visibleMem;
        #endregion
    }

}

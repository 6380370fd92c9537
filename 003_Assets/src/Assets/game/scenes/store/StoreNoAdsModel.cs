/*
 * View model for the store's no-ads card, drawn with the NoAds template. The card is visible only
 * while the account's adsDisabled flag is false.
 */
namespace Assets.game.scenes.store {
    using DraneTro.Arch.View;
    using DraneTro.Arch.View.Primitives;
    using DraneTro.Async;
    using DraneTro.Unity;
    using Assets.game.logic.account;
    using Assets.game.scenes.commands;
    using Assets.game.views.store.items;

    [AttachView("prefabs/store/NoAds Template")]
    public class StoreNoAdsModel : ViewModel, IStoreNoAdsModel {

        readonly IAccount m_account = Locator.Resolve<IAccount>();
        
        public StoreNoAdsModel(Key key) : base(key) { }

        public bool visible {
            get {
                return !m_account.adsDisabled.value;
            }
        }

    }

}

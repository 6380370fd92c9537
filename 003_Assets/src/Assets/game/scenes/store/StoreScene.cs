/*
 * Store tab scene with gold, ticket, settings and footer in the header but no back button. It
 * builds its single view from a new StoreModel.
 */
namespace Assets.game.scenes.store {
    using Assets.game.views.store;
    using UnityEngine;

    sealed class StoreScene : SingleViewScene<StoreView, IStoreModel> {

        public StoreScene(Transform parent = null) {
            SetHeader(new HeaderState {
                back = false,
                gold = true,
                ticket = true,
                settings = true,
                footer = true
            });
            CreateView(Defines.UI.Store, new StoreModel());
        }
    }
}

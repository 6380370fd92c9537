/*
 * Scene that offers the current starter pack for purchase, with a header that shows only a back
 * button. Its view model gets a price function and a buy action that calls Buy. Buy runs a
 * BuyItemCommand for the current item's key, a real-money price and that item's awards. It reports
 * to analytics only on a full result, then returns to the previous scene.
 */
namespace Assets.game.scenes.starterpack {
    using DraneTro.Async;
    using Assets.game.logic.analytics;
    using Assets.game.logic.starterpack;
    using Assets.game.model.shared.award;
    using Assets.game.model.shared.price;
    using Assets.game.scenes.commands;
    using Assets.game.scenes.helpers;
    using Assets.game.views.starterpack;
    using DraneTro.Purchasing;
    using DraneTro.Unity;

    /// <summary>
    /// Класс сцены стартерпака.
    /// </summary>
    class StarterpackScene : SingleViewScene<StarterpackView, IStarterpackViewModel> {
        private IStore m_store = Locator.Resolve<IStore>();
        private Starterpack m_starterpack = Locator.Resolve<Starterpack>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        readonly PriceHelper m_priceHelper = new PriceHelper();

        /// <summary>
        /// Создает экземпляр класса StarterpackScene.
        /// </summary>
        public StarterpackScene() {
            SetHeader(new HeaderState {
                back = true,
                gold = false,
                ticket = false,
                settings = false,
                footer = false,
            });
            CreateStarterpackView();
        }

        /// <summary>
        /// Создать представление стартерпака.
        /// </summary>
        private void CreateStarterpackView() {
            // The price lambda reads m_starterpack.currentItem each time it runs, not once at
            // construction.
            IStarterpackViewModel viewModel = new StarterpackViewModel(
                Atom.Func(() => m_priceHelper.GetLocalizedPrice(m_starterpack.currentItem.key, PriceDef.NewReal())),
                onBuy: () => {
                    Buy();
                }
            );


            CreateView(Defines.UI.Starterpack, viewModel);
        }

        /// <summary>
        /// Вызвать покупку.
        /// </summary>
        void Buy() {
            // Key, price and awards are read when the first step runs. currentItem is read again
            // for analytics after the command finishes.
            Future.Value()
                .Then(() => {
                    var key = m_starterpack.currentItem.key;
                    var price = PriceDef.NewReal();
                    var awards = m_starterpack.currentItem.awards;

                    var buyCommand = new BuyItemCommand(key, price, awards);
                    return context.ExecuteCommand(buyCommand);
                })
                .Then(result => {
                    if (result == BuyItemCommandResult.Full) {
                        m_analytics.PurchaseStarterpack(m_starterpack.currentItem.key);
                    }
                })
                .WhenComplete(()=>{
                    // The scene routes back after the chain, whichever BuyItemCommandResult was
                    // returned.
                    router.RouteBack(this);
                });
        }

    }

}

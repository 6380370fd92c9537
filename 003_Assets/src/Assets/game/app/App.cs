using Assets.game.scenes;
using Assets.game.views.currencies;
using Assets.game.views.footerPanel;
using DraneTro.Unity;

namespace Assets.game.app
{
    /// <summary>
    /// The running app: owns the shared header and footer views and hands scenes the context.
    /// </summary>
    class App
    {
        private readonly AppRouter m_router;

        public App(AppRouter router)
        {
            m_router = router;
            Locator.Register<IAppContext>(new AppContext(this));
        }

        public CurrenciesView currenciesView { get; private set; }

        public FooterPanelView footerPanelView { get; private set; }

        public CurrenciesModel currenciesModel { get; private set; }
    }
}

/*
 * Builds and starts the app. Every service is created and registered in Locator, then the context
 * with its command handlers, then a UI root that survives scene loads and holds the header, footer
 * and preloader. Ads initialisation is started with a banner check chained after it, and
 * PlayerPrefs are saved on quit. Opening Home is queued on the engine's frame loop, and when it
 * completes the preloader is removed and the router's appLoaded callback runs. Scenes reach
 * everything built here through Locator, and reach the header and footer through the properties
 * this class keeps.
 */
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.logic.ads;
using Assets.game.logic.adsStore;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.analytics;
using Assets.game.logic.analytics.AppMetrica;
using Assets.game.logic.analytics.AppsFlyer;
using Assets.game.logic.analytics.firebase;
using Assets.game.logic.itemRepo;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.quests;
using Assets.game.logic.rateUs;
using Assets.game.logic.roulette;
using Assets.game.logic.server;
using Assets.game.logic.starterpack;
using Assets.game.logic.stats;
using Assets.game.logic.storeRepo;
using Assets.game.logic.weekBonus;
using Assets.game.model.ads;
using Assets.game.model.adsTimeBonus;
using Assets.game.model.quests;
using Assets.game.model.roulette;
using Assets.game.model.starterpack;
using Assets.game.model.weekBonus;
using Assets.game.scenes;
using Assets.game.scenes.interators;
using Assets.game.views.currencies;
using Assets.game.views.footerPanel;
using Assets.game.views.preloader;
using DraneTro.Ads;
using DraneTro.Ads.AdMob;
using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Purchasing;
using DraneTro.resources;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.app
{
    /// <summary>
    /// The running app: owns the shared header and footer views and hands scenes the context.
    /// </summary>
    class App
    {
        private readonly AppRouter m_router;
        /// <summary>
        /// The preloader's progress bar is bound to this value, which OpenHome sets to 100.
        /// </summary>
        private readonly ValueAtom<int> m_progress = Atom.Value(0);
        private readonly PreloaderView m_preloader;

        public App(AppRouter router)
        {
            m_router = router;

            // Services come before what resolves them in its field initialisers.
            var storage = new PlayerPrefsStorage();
            Locator.Register<IStorage>(storage);
            // The same instance goes under the unkeyed IStorage entry and under the LocalStorage
            // name, so both lookups return one object.
            Locator.Register<IStorage>(Defines.ServiceNames.LocalStorage, storage);
            var config = new JsonConfig();
            Locator.Register<IConfig>(config);
            Locator.Register(new ResourcesService());
            // Resources.Load gives null when no asset is at that path, and a null registered here
            // is then what Resolve<AppSettings>() returns.
            Locator.Register(Resources.Load<AppSettings>("config/AppSettings"));
            Locator.Register<IServer>(new OfflineServer());
            // The account shares the storage instance registered above.
            var account = new LocalAccount(storage);
            Locator.Register<IAccount>(account);
            // Three analytics back ends are hidden behind one IAnalytics.
            Locator.Register<IAnalytics>(new MultiAnalytics(new IAnalytics[] {new AppMetricaAnalytics(), new AppsFlyerAnalytics(), new FirebaseAnalytics()}));
            Locator.Register<IStore>(new Purchasing.BillingStore());
            // Kept in a local so its initialisation can be chained to the banner check near the
            // end of the constructor.
            var adsService = new AdMobAdsService("ca-app-pub-3940256099942544~3347511713", new AdMobAdUnitIDs(), true);
            Locator.Register<IAdsService>(adsService);
            Locator.Register(new Stats());
            Locator.Register(new ItemRepo(config));
            Locator.Register(new LevelsRepo(config));
            Locator.Register(new ItemSetsRepo(config));
            Locator.Register(new StoreRepo(config));
            // Each def is parsed from its config node when it is constructed, using the JsonConfig
            // registered above.
            var ads = new Ads(AdsDef.FromJson(config.GetRawNode(Defines.Config.Ads)));
            Locator.Register(ads);
            Locator.Register(new AdsStore());
            var adsTimeBonus = new AdsTimeBonus(AdsTimeBonusDef.FromJson(config.GetRawNode(Defines.Config.AdsTimeBonus)));
            Locator.Register(adsTimeBonus);
            var weekBonus = new WeekBonus(WeekBonusDef.FromJson(config.GetRawNode(Defines.Config.WeekBonus)));
            Locator.Register(weekBonus);
            Locator.Register(new Quests(QuestsDef.FromJson(config.GetRawNode(Defines.Config.Quests))));
            Locator.Register(new Starterpack(StarterpackDef.FromJson(config.GetRawNode(Defines.Config.Starterpack))));
            Locator.Register(new RateUs());
            // The chests' forced first drops build their category on this roulette.
            Locator.Register(new Roulette(new RouletteDef(config.GetRawNode("roulette")), storage));
            // The two chest interactors are registered only under these names, so they must be
            // resolved with one of the keys.
            Locator.Register<ChestInteractor>(Defines.Interactors.Chest.Wooden, new WoodenChestInteractor());
            Locator.Register<ChestInteractor>(Defines.Interactors.Chest.Golden, new GoldenChestInteractor());
            var sets = new SetsInteractor();
            Locator.Register(sets);

            // The context gets this App, and its command handlers are registered once the context
            // itself is in Locator.
            var context = new AppContext(this);
            Locator.Register<IAppContext>(context);
            context.RegisterCommandHandlers();

            // Survives scene loads, and it becomes UIViews.root before any view below is resolved.
            var root = new GameObject("UI");
            Object.DontDestroyOnLoad(root);
            UIViews.root = root.transform;

            // Tapping a currency opens the store, back goes to GameLoop.Back, and settings opens
            // the settings dialog.
            currenciesModel = new CurrenciesModel(currency => Navigate(m_router.OpenStore()))
            {
                onBackClick = GameLoop.Back,
                onSettingsClick = m_router.OpenSettings
            };
            // The header is shown at once, while scenes' HeaderState values only toggle its parts.
            currenciesView = UIViews.Resolve<CurrenciesView, ICurrenciesModel>(Defines.UI.Header, currenciesModel);
            currenciesView.Show();

            // The footer stays hidden until a scene's header asks for it.
            footerPanelView = UIViews.Resolve<FooterPanelView, IFooterPaneModel>(Defines.UI.Footer, new FooterPanelModel
            {
                newSets = Atom.Func(() => sets.newItemSets.value > 0 ? sets.newItemSets.value.ToString() : string.Empty),
                // The roulette badge counts the spins the held tickets pay for at the current fee.
                canSpin = Atom.Func(() =>
                {
                    // Integer division: for example, 7 tickets at a fee of 3 give 2 and show "2",
                    // while 2 tickets give 0 and leave the badge empty.
                    var spins = account.tickets.value / account.spinTicketFee.value;
                    return spins > 0 ? spins.ToString() : string.Empty;
                }),
                newBonus = Atom.Func(() => adsTimeBonus.hasBonus.value || weekBonus.canGetNextBonus.value),
                onShopClick = () => Navigate(m_router.OpenStore()),
                onSetsClick = () => Navigate(m_router.OpenSets()),
                onPlayClick = () => Navigate(m_router.OpenHome()),
                onCollectionClick = () => Navigate(m_router.OpenCollection()),
                onRouletteClick = () => Navigate(m_router.OpenRoulette())
            });

            // The preloader stays up, showing loading, until Home has opened.
            m_preloader = UIViews.Resolve<PreloaderView, IPreloaderViewModel>(Defines.UI.Preloader, new PreloaderViewModel {progress = m_progress});
            m_preloader.Show();
            m_preloader.ShowLoading();

            // The banner check is chained on the ads service's initialisation future, so it runs
            // only after Initialize's future goes on.
            adsService.Initialize().Then(() => ads.CheckBanner());
            // PlayerPrefs written during the session are saved when the application quits.
            Application.quitting += PlayerPrefs.Save;

            // GameLoop sets its placeholder root after this constructor, so Home opens on the first frame.
            Engine.RunOnGameThread(OpenHome);
        }

        /// <summary>
        /// These three are set only in the constructor; their setters are private.
        /// </summary>
        public CurrenciesView currenciesView { get; private set; }

        public FooterPanelView footerPanelView { get; private set; }

        public CurrenciesModel currenciesModel { get; private set; }

        private void OpenHome()
        {
            // The bar is filled just before Home starts opening.
            m_progress.value = 100;
            // The preloader is dropped and appLoaded fires only after Home's future continues;
            // appLoaded is skipped when it is null.
            Navigate(m_router.OpenHome().Then(() =>
            {
                m_preloader.HideAndDrop();
                if (m_router.appLoaded != null)
                    m_router.appLoaded();
            }));
        }

        /// <summary>
        /// A navigation that fails, such as a page switch whose camera move fails, is logged.
        /// </summary>
        private static void Navigate(Future navigation)
        {
            // Every navigation started in this class passes through here so that a failure reaches
            // the log.
            navigation.Catch(Debug.LogException);
        }

        /// <summary>
        /// The game's server is not part of this build; scenes only need one registered.
        /// </summary>
        private class OfflineServer : IServer
        {
        }
    }
}

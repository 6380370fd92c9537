/*
 * Drives the app's scene navigation on top of Router<IAppScene>, using its SetScene, PushScene and
 * RouteBack. Heavy screens such as the main menu, the mission map and the game are opened through
 * OpenLoader. OpenLoader pauses the active scene and runs a loading action inside a LoaderScene.
 * Each loading action raises beforeRootChanged and passes SetScene a factory that starts the new
 * scene's Load; that Load is tied to a Completer, so the returned future waits for loading to
 * finish. Dialogs are pushed, and their futures complete either through the callback handed to
 * PushScene or through the scene's own result callback.
 */
using System;
using Assets.game.model.shared.award;
using Assets.game.scenes.alertBox;
using Assets.game.scenes.authors;
using Assets.game.scenes.dailyBonus;
using Assets.game.scenes.game;
using Assets.game.scenes.gameChooseControl;
using Assets.game.scenes.gameResult;
using Assets.game.scenes.levelInfo;
using Assets.game.scenes.loader;
using Assets.game.scenes.mainScrollView;
using Assets.game.scenes.missionMap;
using Assets.game.scenes.pvpChooseMode;
using Assets.game.scenes.pvpGame;
using Assets.game.scenes.pvpGameResult;
using Assets.game.scenes.pvpLock;
using Assets.game.scenes.questCompleted;
using Assets.game.scenes.questNext;
using Assets.game.scenes.rateUs;
using Assets.game.scenes.settings;
using Assets.game.scenes.starterpack;
using Assets.game.scenes.storeGrab;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.app
{
    class AppRouter : Router<IAppScene>, IAppRouter
    {
        public event Action<IAppScene> onSceneCreated;
        public event Action<IAppScene> onSceneResumed;

        public Action appLoaded;

        public event Action beforeRootChanged;

        public bool currentSceneIsStore
        {
            // The cast runs only after the type check, so it is reached only when MainScrollScene
            // is active.
            get { return activeSceneType == typeof (MainScrollScene) && ((MainScrollScene) activeScene).activeScreen == ScreenType.Store; }
        }

        public bool currentSceneIsMainScroll
        {
            get { return activeSceneType == typeof (MainScrollScene); }
        }

        IAppRouter appRouterImplementation;

        protected override void OnDropped(IAppScene scene)
        {
            base.OnDropped(scene);
        }

        protected override void OnCreated(IAppScene scene)
        {
            base.OnCreated(scene);
            // The null check avoids a NullReferenceException when nothing has subscribed.
            if (onSceneCreated != null)
                onSceneCreated(scene);
        }

        protected override void OnPaused(IAppScene scene)
        {
            base.OnPaused(scene);
        }

        protected override void OnResumed(IAppScene scene)
        {
            base.OnResumed(scene);
            if (onSceneResumed != null)
                onSceneResumed(scene);
        }
        
        /// <summary>
        /// Needs a non-null activeScene, which it pauses before loading starts. The returned future
        /// succeeds or fails with the action. WhenComplete drops the loader in both cases.
        /// </summary>
        Future OpenLoader(Func<ProgressHandler, Future> action)
        {
            activeScene.ApplySceneEvent(SceneEvent.Pause);
            var completer = new Completer();
            var loaderScene = new LoaderScene();
            loaderScene.Load(action)
                .Then(() => completer.Complete())
                .Catch(ex => completer.CompleteException(ex))
                .WhenComplete(() => loaderScene.Drop());
            return completer.future;
        }
        
        public void OpenAuthors()
        {
            PushScene(() => new AuthorsScene(), true);
        }

        public Future OpenRoulette()
        {
            return OpenMainMenu(ScreenType.Roulette);
        }

        public Future OpenStore()
        {
            return OpenMainMenu(ScreenType.Store);
        }

        public Future OpenSets()
        {
            return OpenMainMenu(ScreenType.Sets);
        }

        public Future OpenCollection()
        {
            return OpenMainMenu(ScreenType.Collection);
        }

        public Future OpenHome()
        {
            return OpenMainMenu(ScreenType.Home);
        }

        /// <summary>
        /// When the main scroll scene is already active, no loader is shown; for example OpenStore
        /// from Home just calls GoToScreen(Store) synchronously.
        /// </summary>
        Future OpenMainMenu(ScreenType screenType)
        {
            if (currentSceneIsMainScroll == false)
            {
                return OpenLoader(p => OpenMainMenuInternal(p, screenType));
            }
            
            return Future.Sync(() => ((MainScrollScene) activeScene).GoToScreen(screenType));
        }

        /// <summary>
        /// The returned future completes when the new MainScrollScene's Load completes, not when
        /// SetScene returns. Load errors are passed on to it.
        /// </summary>
        internal Future OpenMainMenuInternal(ProgressHandler progress, ScreenType screenType)
        {
            var completer = new Completer();
            
            if (beforeRootChanged != null)
                beforeRootChanged();

            SetScene(() =>
            {
                var mainScrollScene = new MainScrollScene(screenType);
                mainScrollScene.Load(progress)
                    .Then(() => completer.Complete())
                    .Catch(ex => completer.CompleteException(ex));
                return mainScrollScene;
            });
            
            return completer.future;
        }

        public Future OpenWeekBonus()
        {
            // The push happens inside the loader and an already completed future is returned, so
            // the loader is dropped right after the push.
            return OpenLoader(progress =>
            {
                PushScene(() => new WeekBonusScene());

                return Future.Value();
            });
        }

        public void OpenPvpLock()
        {
            PushScene(() => new PvpLockScene());
        }
        
        public Future OpenPvpChooseMode()
        {
            return OpenLoader(progress =>
            {
                // The steps run in order: the main menu is set on the Store screen and loaded,
                // then the choose-mode scene is set. A load failure skips the second step and
                // fails the loader future.
                return Future.Value()
                    .Then(() => OpenMainMenuInternal(progress, ScreenType.Store))
                    .Then(() => OpenPvpChooseModeInternal());
            });
        }

        public void OpenPvpChooseModeInternal()
        {
            SetScene(() => new PvpChooseModeScene());
        }
        
        public void OpenPvpGameResult(PvpGameResultBundle bundle)
        {
            OpenLoader(progress =>
            {
                // The same two-step chain as the choose-mode route, but on the Home screen before
                // the result scene is set.
                return Future.Value()
                    .Then(() => OpenMainMenuInternal(progress, ScreenType.Home))
                    .Then(() => OpenPvpGameResultInternal(bundle));
            });
        }

        internal void OpenPvpGameResultInternal(PvpGameResultBundle bundle)
        {
            SetScene(() => new PvpGameResultScene(bundle));
        }
        
        public Future OpenLevelsMap()
        {
            return OpenLoader(progress =>
            {
                return OpenLevelsMapInternal(progress);
            });
        }

        Future OpenLevelsMapInternal(ProgressHandler progress)
        {
            var completer = new Completer();
            
            if (beforeRootChanged != null)
                beforeRootChanged();
            
            SetScene(() =>
            {
                var mission = new MissionMapScene();
                mission.Load(progress)
                    .Then(() => completer.Complete())
                    .Catch(ex => completer.CompleteException(ex));
                return mission;
            });
            
            return completer.future;
        }

        public Future OpenPlayground(SingleGameBundle bundle)
        {
            return OpenLoader(progress =>
            {
                return OpenPlaygroundInternal(progress, bundle);
            });
        }
        
        public Future OpenPvpPlayground(PvpGameBundle bundle)
        {
            return OpenLoader(progress =>
            {
                return OpenPlaygroundInternal(progress, bundle);
            });
        }

        /// <summary>
        /// The concrete scene is picked from the bundle's runtime type: SingleGameBundle becomes
        /// SingleGameScene and PvpGameBundle becomes PvpGameScene. Any other GameBundle type throws
        /// inside the factory.
        /// </summary>
        Future OpenPlaygroundInternal(ProgressHandler progress, GameBundle bundle)
        {
            var completer = new Completer();

            if (beforeRootChanged != null)
                beforeRootChanged();

            SetScene(() =>
            {
                GameScene scene;
                
                if (bundle is SingleGameBundle)
                    scene = new SingleGameScene((SingleGameBundle)bundle);
                else if (bundle is PvpGameBundle)
                    scene = new PvpGameScene((PvpGameBundle)bundle);
                else
                    throw new Exception("Unexpected game bundle type " + bundle.GetType().Name);
                
                scene.Load(progress)
                    .Then(() => completer.Complete())
                    .Catch(ex => completer.CompleteException(ex));
                return scene;
            });
            return completer.future;
        }

        public Future OpenPvpGame(PvpGameBundle bundle)
        {
            return OpenLoader(progress =>
            {
                return OpenPvpGameInternal(progress, bundle);
            });
        }
        
        internal Future OpenPvpGameInternal(ProgressHandler progress, PvpGameBundle bundle)
        {
            var completer = new Completer();

            if (beforeRootChanged != null)
                beforeRootChanged();

            SetScene(() =>
            {
                var scene = new PvpGameSceneView(bundle);
                scene.Load(progress)
                    .Then(() => completer.Complete())
                    .Catch(ex => completer.CompleteException(ex));
                return scene;
            });
            return completer.future;
        }

        public void OpenGameResult(GameResultBundle bundle)
        {
            // Replaces the scene directly, without a loader or a beforeRootChanged notification.
            SetScene(() => new GameResultScene(bundle));
        }
        
        /// <summary>
        /// Outside the store, the main menu is first loaded on the Store screen and the starter
        /// pack is pushed after that. Already on the store, it is pushed straight away.
        /// </summary>
        public Future OpenStarterpack()
        {
            if (currentSceneIsStore == false)
            {
                return OpenLoader(progress =>
                {
                    return Future.Value()
                        .Then(() => OpenMainMenuInternal(progress, ScreenType.Store))
                        .Then(() => OpenStarterpackInternal());
                });
            }
            else
            {
                return OpenStarterpackInternal();
            }
        }

        /// <summary>
        /// The completer is completed before returning, so callers receive a future that is already
        /// done.
        /// </summary>
        Future OpenStarterpackInternal()
        {
            var completer = new Completer();
            
            PushScene(() => new StarterpackScene());
            
            completer.Complete();
            
            return completer.future;
        }
        
        public void OpenSettings()
        {
            PushScene(() => new SettingsScene());
        }

        public void OpenLevelInfo(LevelInfoBundle bundle)
        {
            PushScene(() => new LevelInfoScene(bundle), false);
        }

        public Future ShowQuestCompleted()
        {
            var completer = new Completer();
            // The future completes only through the callback passed to PushScene, not when the
            // push call returns.
            PushScene(() => new QuestCompletedScene(), false, () => completer.Complete());
            return completer.future;
        }

        public Future ShowQuestNext()
        {
            var completer = new Completer();
            PushScene(() => new QuestNextScene(), false, () => completer.Complete());
            return completer.future;
        }

        public Future OpenGrab(string title, AwardDef awardDef, bool overlay = true)
        {
            var completer = new Completer();

            IAppScene scene = null;
            // The closure reads the scene variable when it runs, and by then the factory has
            // assigned it; this lets the grab scene route itself back.
            Action onGrab = () => RouteBack(scene);

            // The overlay flag goes both to the scene and to PushScene.
            PushScene(() => scene = new StoreGrabScene(title, awardDef, onGrab, overlay), overlay, () => completer.Complete());
            return completer.future;
        }

        public Future<int?> OpenRateUs()
        {
            var completer = new Completer<int?>();

            IAppScene scene = null;
            // RateUsScene receives the completer and completes it itself with its nullable result.
            PushScene(() => scene = new RateUsScene(completer));
            
            // Once the rate-us result arrives, the router routes back from that scene; callers get
            // the chained future.
            return completer.future.Then(() => { RouteBack(scene); });
        }
        
        public Future OpenChooseGameControl()
        {
            var completer = new Completer();
            
            IAppScene scene = null;
            Action onChosen = () => RouteBack(scene);

            PushScene(() => scene = new GameChooseControlScene(onChosen), false, () => completer.Complete());
            return completer.future;
        }

        public Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null,
            string negative = null, AlertMode alertMode = AlertMode.Default)
        {
            var completer = new Completer<AlertButton>();

            IAppScene scene = null;
            // Stays Cancel unless the button callback records another choice; a button value not
            // listed in the switch also leaves it unchanged.
            var result = AlertButton.Cancel;
            PushScene(
                () =>
                    scene = new AlertBoxScene(title, message, cancellable, positive, negative, alertMode, button =>
                    {
                        switch (button)
                        {
                            case AlertBoxButton.Positive:
                                result = AlertButton.Positive;
                                break;
                            case AlertBoxButton.Negative:
                                result = AlertButton.Negative;
                                break;
                            case AlertBoxButton.Close:
                                result = AlertButton.Cancel;
                                break;
                        }
                        // After the choice is recorded, the scene routes back. The PushScene
                        // callback then completes the future with the stored result; for example,
                        // pressing Negative produces AlertButton.Negative.
                        RouteBack(scene);
                    }), false, () => completer.Complete(result));
            return completer.future;
        }
        
        public Future<string> InputAlert(string title, string message, string subMessage, string input,
            string positive = null, string negative = null)
        {
            var completer = new Completer<string>();
            
            IAppScene scene = null;
            PushScene(
                () => scene = new AlertInputBoxScene(title, message, subMessage, input, positive, negative, resultText =>
                {
                    // The text result completes the future before the scene routes back, which is
                    // the opposite order from Alert.
                    completer.Complete(resultText);
                    RouteBack(scene);
                }));
            return completer.future;
        }

        /// <summary>
        /// The explicit interface implementation sends IAppRouter callers to the base router's
        /// RouteBack.
        /// </summary>
        bool IAppRouter.RouteBack(IAppScene scene)
        {
            return base.RouteBack(scene);
        }
    }
}

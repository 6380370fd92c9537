/*
 * Runs one single-player level. Loading starts the chapter's theme, builds the game, pause and
 * lose views from view models whose callbacks lead back into this class, and loads the level
 * scene. Game query events are queued until the control mode is known. Overridden game-event
 * handlers pause gameplay under separate pause masks (Chest, Query, Death, Gameplay) and show
 * panels, or hide them later through timers kept in fields. Chest unlocking is a future chain:
 * hide the panel, unlock through an interactor, credit the award, then show a chest view. Opening
 * the door saves improved results, unlocks the next level and opens the result screen after a
 * delay.
 */
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.rateUs;
using Assets.game.model;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using Assets.game.scenes.collection;
using Assets.game.scenes.interators;
using Assets.game.views.chest;
using Assets.game.views.currencies;
using Assets.game.views.game;
using Assets.game.views.gameLose;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Localization;
using DraneTro.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Assets.game.scenes.game
{
    class SingleGameScene : GameScene
    {
        protected GameView m_gameView;
        protected GamePauseView m_gamePauseView;
        protected GameLoseView m_loseView;
        protected ChestView m_chestView;

        private readonly RateUs m_rateUs = Locator.Resolve<RateUs>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();

        /// <summary>
        /// UnlockChest picks one of these two interactors by the current m_chestType.
        /// </summary>
        private readonly ChestInteractor m_woodenChestInterator = Locator.Resolve<ChestInteractor>(Defines.Interactors.Chest.Wooden);
        private readonly ChestInteractor m_goldenChestInterator = Locator.Resolve<ChestInteractor>(Defines.Interactors.Chest.Golden);

        /// <summary>
        /// Set on every chest opening; m_chestTitle is derived from it.
        /// </summary>
        private readonly IMutableAtom<Chest.Kind> m_chestType;
        private readonly IAtom<string> m_chestTitle;
        /// <summary>
        /// Query actions collected before the control mode is known. stopQueriesPending runs them
        /// and sets the list to null, and from then on InvokeGameQuery runs actions at once, so
        /// null means "already flushed".
        /// </summary>
        private List<Action> m_pendingQueries = new List<Action>();
        /// <summary>
        /// Pending delayed hide of the query panel. Non-null means the panel is still up but set to
        /// close.
        /// </summary>
        private Timer m_queryHideTimer = null;
        /// <summary>
        /// Id of the chest whose panel is showing. UnlockChest clears it once an unlock starts, so
        /// later taps do nothing.
        /// </summary>
        private int? m_lastChestId = null;

        /// <summary>
        /// Pending delayed hide of the chest panel, set by OnGameChestClosed and cancelled by
        /// ShowView or UnlockChest.
        /// </summary>
        private Timer m_chestHideTimer = null;
        /// <summary>
        /// Gold count drawn on screen. It trails m_totalGold while coin particles fly and catches
        /// up through the currency model callbacks.
        /// </summary>
        private IMutableAtom<int> m_visibleGold;

        protected AudioPlayer m_theme;
        private readonly SingleGameBundle m_bundle;

        /// <summary>
        /// Static, so the count spans all scene instances. It is only incremented when a level
        /// start is reported, which happens after the control mode is known.
        /// </summary>
        static private int s_TotalStartedLevelsPerSession = 0;

        public SingleGameScene(SingleGameBundle bundle)
        {
            m_bundle = bundle;

            m_visibleGold = Atom.Value(0);
            m_chestType = Atom.Value(Chest.Kind.Wooden);
            // Golden chests use the golden title key, and any other kind uses the wooden one.
            m_chestTitle = Atom.Func(() =>
            {
                var isGolden = m_chestType.value == Chest.Kind.Golden;
                return Localization.Localize((isGolden) ? "GAME_GOLDEN_CHEST_TITLE" : "GAME_WOODEN_CHEST_TITLE");
            });
        }

        protected override IEnumerator LoadInternal(ProgressHandler progress, Completer completer)
        {
            var chapter = m_levelsRepo.GetChapter(m_bundle.levelDef);
            var theme = chapter.audio;

            if (theme != null)
            {
                m_theme = Audio.GetPlayer(theme);
                m_theme.Play();
            }

            var gameModel = CreateGameModel();
            m_gameView = UIViews.Resolve<GameView, IGameViewModel>(Defines.UI.Game, gameModel);
            // The chest panel starts hidden; only OnGameChestOpened brings it up.
            m_gameView.chest.Hide();

            var gamePauseModel = CreateGamePauseModel();
            m_gamePauseView = UIViews.Resolve<GamePauseView, GamePauseViewModel>(Defines.UI.GamePause, gamePauseModel);

            var loseModel = CreateGameLoseModel();
            m_loseView = UIViews.Resolve<GameLoseView, IGameLose>(Defines.UI.GameLose, loseModel);

            m_gameView.Show();
            m_gameView.gold.Show();

            yield return LoadLevel(progress, m_bundle.levelDef.scene);
            yield return base.LoadInternal(progress, completer);

            RegisterGameCallbacks();
            SetCharacterProfile();

            // Runs the queued query actions in arrival order, then nulls the list. Because the
            // list is null afterwards, this is meant to run once; a second call would fail on the
            // null list. It also reports the level start with the incremented session count and
            // the active control mode.
            Action stopQueriesPending = () =>
            {
                m_pendingQueries.ForEach(a => a());
                m_pendingQueries = null;

                m_analytics.StartLevel(
                    m_bundle.levelDef.key,
                    ++s_TotalStartedLevelsPerSession,
                    gameControlMode
                );
            };

            // With no saved control mode, gameplay stays paused while the chooser is open. Queries
            // that arrive in that time stay queued until the chooser completes.
            if (!PlayerPrefs.HasKey(PREFS_CONTROL_MODE_KEY))
            {
                m_game.SetPaused(GameControl.PauseMask.Gameplay, true);
                router.OpenChooseGameControl().Then(() =>
                {
                    m_game.SetPaused(GameControl.PauseMask.Gameplay, false);
                    OnControlModeUpdated();
                    stopQueriesPending();
                });
            }
            else
            {
                OnControlModeUpdated();
                stopQueriesPending();
            }

            // Fraction of the two-star time left, clamped at zero. For example, with
            // timeForTwoStars 60 and time 15 it gives 45/60 = 0.75, and from time 60 onward it
            // gives 0.
            m_gameView.SetTime(() =>
            {
                var totalTime = m_bundle.levelDef.timeForTwoStars;
                var timeLeft = Math.Max(0, totalTime - m_game.time);

                return timeLeft / totalTime;
            });

            m_gameView.SetStars(() =>
            {
                return GetCurrentStarsCount();
            });

            completer.Complete();
        }

        /// <summary>
        /// Tears down in this order: theme, pending timers, panels, views.
        /// </summary>
        protected override void OnDrop()
        {
            base.OnDrop();

            if (m_theme != null)
            {
                m_theme.Stop();
            }

            // Disposing the pending hide timers keeps their callbacks, which touch m_game and
            // m_gameView, from running after the scene is dropped.
            if (m_queryHideTimer != null)
            {
                m_queryHideTimer.Dispose();
            }

            if (m_chestHideTimer != null)
            {
                m_chestHideTimer.Dispose();
            }

            if (m_gameView != null)
            {
                m_gameView.query.Hide();
                m_gameView.chest.Hide();
            }

            m_gameView.HideAndDrop();
            m_gamePauseView.HideAndDrop();
            m_loseView.HideAndDrop();
            m_chestView.HideAndDrop();
        }

        /// <summary>
        /// m_game is null until loading has set it up, so the views are only touched after that.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            if (m_game != null)
            {
                m_gameView.Hide();
                m_gamePauseView.Hide();
            }
        }

        /// <summary>
        /// Coming back shows the game view with the pause panel open, so play only continues
        /// through the pause panel's resume action.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (m_game != null)
            {
                m_gameView.Show();
                PauseGame();
            }
        }

        /// <summary>
        /// Back during play opens the pause panel instead of leaving the scene.
        /// </summary>
        protected override void OnBack()
        {
            if (m_game != null)
            {
                PauseGame();
            }
        }

        /// <summary>
        /// showUI false pauses gameplay without showing the panel.
        /// </summary>
        private void PauseGame(bool showUI = true)
        {
            if (showUI)
            {
                m_gamePauseView.Show();
            }

            m_game.SetPaused(GameControl.PauseMask.Gameplay, true);
        }

        /// <summary>
        /// Reapplies the character profile on every resume, after the Gameplay mask is cleared.
        /// </summary>
        private void ResumeGame()
        {
            m_gamePauseView.Hide();
            m_game.SetPaused(GameControl.PauseMask.Gameplay, false);
            SetCharacterProfile();
        }

        private void UnlockChest()
        {
            // A second tap before the panel hides finds no chest id stored.
            if (m_lastChestId == null)
            {
                return;
            }

            var isGolden = m_chestType.value == Chest.Kind.Golden;
            var interactor = (isGolden) ? m_goldenChestInterator : m_woodenChestInterator;

            // When the interactor cannot unlock, only an alert is shown. The chest id, the panel
            // and the Chest pause all stay, so the player can tap again.
            if (!interactor.canUnlock)
            {
                var title = Localization.Localize("NO_ADS_AVAILABLE_TITLE");
                var message = Localization.Localize("NO_ADS_AVAILABLE_FAST_DESC");
                var okButton = Localization.Localize("NO_ADS_AVAILABLE_OK");

                router.Alert(title, message, true, okButton);
                return;
            }

            m_game.UnlockChest(m_lastChestId.Value);

            // Cleared before any asynchronous step, so taps made while the chain runs return
            // early.
            m_lastChestId = null;

            // Cancels any pending hide from OnGameChestClosed. Otherwise it could clear the Chest
            // pause and hide the panel while the unlock is still running. The pause is then
            // released only by the chest view's close action or by a cancellation.
            UpdateTimer(ref m_chestHideTimer, null);

            Future.Value()
                .Then(() =>
                {
                    return m_gameView.chest.Hide();
                })
                .Then(() =>
                {
                    // The interactor's unlock future supplies the award passed to the next step.
                    return interactor.Unlock(m_bundle.levelDef.key);

                })
                .Then(award =>
                {
                    // Gold and tickets add to the running totals. Any other award is merged into
                    // the backpack array, where Union skips an award equal, by its type's
                    // equality, to one already there.
                    switch (award.type)
                    {
                        case AwardType.Gold:
                            m_totalGold.value += award.amount;
                            break;

                        case AwardType.Ticket:
                            m_totalTicket.value += award.amount;
                            break;

                        default:
                            m_backpack.value = m_backpack.value.Union(new[] { award }).ToArray();
                            break;
                    }

                    // The chest view lists only the awarded item. Its close action flies
                    // award.amount of gold from the view's grab point, drops the view and releases
                    // the Chest pause.
                    m_chestView = UIViews.Resolve<ChestView, IChestModel>(
                        Defines.UI.Chest,
                        new ChestModel(
                            new CollectionViewModel(
                                () =>
                                {
                                    return new IHasKey[] { CreateItem(award) };
                                },
                                CollectionItemViewResolver.Instance
                            ),
                            () =>
                            {
                                // The null check, together with clearing the field below, makes
                                // the close action take effect only once per view.
                                if (m_chestView != null)
                                {
                                    m_gameView.gold.Simulate(award.amount, m_chestView.grabPoint, CurrencyPositionType.Legacy);
                                    m_chestView.HideAndDrop();
                                    m_chestView = null;
                                    m_game.SetPaused(GameControl.PauseMask.Chest, false);
                                }
                            }
                        )
                    );
                    m_chestView.Show();
                })
                .Catch<OperationCanceledException>(ex =>
                {
                    // A closed ad gives nothing, and the level goes on.
                    m_game.SetPaused(GameControl.PauseMask.Chest, false);
                });
        }

        /// <summary>
        /// Tapping the chest panel runs UnlockChest.
        /// </summary>
        private IGameChestViewModel CreateChest()
        {
            return new GameChestViewModel(
                m_chestTitle,
                () =>
                {
                    UnlockChest();
                });
        }

        /// <summary>
        /// Exit and replay go through ShowBackpackLoseAlert before leaving. Options reopens the
        /// control chooser and reapplies the mode once it completes.
        /// </summary>
        private GamePauseViewModel CreateGamePauseModel()
        {
            return new GamePauseViewModel
            {
                backpack = CreateBackpack(),

                onResume = () =>
                {
                    ResumeGame();
                },

                onExit = () =>
                {
                    ShowBackpackLoseAlert(() => router.OpenHome());
                },

                onReplay = () =>
                {
                    ShowBackpackLoseAlert(() => router.OpenPlayground(m_bundle));
                },

                onOptions = () =>
                {
                    router.OpenChooseGameControl()
                        .Then(() =>
                        {
                            OnControlModeUpdated();
                        });
                }
            };
        }

        /// <summary>
        /// The three callbacks are revive, replay and home, in constructor order. Replay and home
        /// ask through ShowBackpackLoseAlert first.
        /// </summary>
        private IGameLose CreateGameLoseModel()
        {
            return new GameLose(
                Atom.Func(() => Localization.Localize("GAMERESULT_LEVEL_NUM", "level", m_bundle.levelNum)),
                CreateBackpack(),
                () =>
                {
                    Future.Value()
                        .Then(() =>
                        {
                            // Revive happens only after the rewarded ad's future resolves. Then
                            // the Death pause is cleared, the lose view is hidden, and analytics
                            // is told last.
                            return m_ads.ShowGameReliveRewarded();
                        })
                        .Then(() =>
                        {
                            m_game.Revive();
                            m_game.SetPaused(GameControl.PauseMask.Death, false);
                            m_loseView.Hide();
                        })
                        .Then(() =>
                        {
                            m_analytics.WatchGameReliveRewardedAd(m_bundle.levelDef.key);
                        })
                        .Catch<InvalidOperationException>(ex =>
                        {
                            var title = Localization.Localize("NO_ADS_AVAILABLE_TITLE");
                            var message = (m_ads.IsRewardedAdLoading)
                                ? Localization.Localize("NO_ADS_AVAILABLE_FAST_DESC")
                                : Localization.Localize("NO_ADS_AVAILABLE_DESC");
                            var okButton = Localization.Localize("NO_ADS_AVAILABLE_OK");

                            return router.Alert(title, message, true, okButton);
                        })
                        .Catch<OperationCanceledException>(ex =>
                        {
                        });
                },
                () =>
                {
                    ShowBackpackLoseAlert(() => router.OpenPlayground(m_bundle));
                },
                () =>
                {
                    ShowBackpackLoseAlert(() => router.OpenHome());
                }
            );
        }

        /// <summary>
        /// Both the pause and the second callback only pause the game, through PauseGame.
        /// </summary>
        private IGameViewModel CreateGameModel()
        {
            var chestModel = CreateChest();
            var joystickModel = CreateJoystick();

            return new GameViewModel(
                chestModel,
                new CurrencyModel("gold_pack", m_visibleGold, true)
                {
                    onParticleDestroyed = () =>
                    {
                        // Each finished particle raises the shown gold by one, capped at the
                        // total. With total 10 and shown 7, five particles give 8, 9, 10, 10, 10.
                        // onParticlesStop then snaps the shown value to the total.
                        m_visibleGold.value = Mathf.Min(m_visibleGold.value + 1, m_totalGold.value);
                    },
                    onParticlesStop = () =>
                    {
                        m_visibleGold.value = m_totalGold.value;
                    }
                },
                joystickModel,
                () =>
                {
                    m_game.Character.Jump();
                },
                () =>
                {
                    PauseGame();
                },
                () =>
                {
                    PauseGame();
                });
        }

        /// <summary>
        /// With no gold, tickets or backpack items, the callback runs at once. Otherwise an alert
        /// is shown, and the callback runs only for the Negative button; any other button resolves
        /// with an empty future and stays in the level.
        /// </summary>
        private Future ShowBackpackLoseAlert(Func<Future> callback)
        {
            var hasGold = m_totalGold.value != 0;
            var hasTicket = m_totalTicket.value != 0;
            var hasBackpackItems = m_backpack.value.Any();

            if (hasGold == false && hasTicket == false && hasBackpackItems == false)
            {
                return callback();
            }

            var title = Localization.Localize("GAMEBACKPACKLOSE_TITLE");
            var message = Localization.Localize("GAMEBACKPACKLOSE_DESC");
            var okButton = Localization.Localize("GAMEBACKPACKLOSE_OK");
            var negativeButton = Localization.Localize("GAMEBACKPACKLOSE_NO");

            return router.Alert(title, message, true, okButton, negativeButton)
                .Then(button =>
                {
                    if (button != AlertButton.Negative)
                    {
                        return Future.Value();
                    }

                    return callback();
                });
        }

        protected override void OnControlModeUpdated()
        {
            base.OnControlModeUpdated();
            // The on-screen joystick is visible only in Joystick mode.
            m_gameView.joystick.SetVisible(gameControlMode == GameControlMode.Joystick);
        }

        protected override void OnGameCoinsAdded(int coins, Vector3 screenPoint)
        {
            // The coin animation starts from the given screen point before the base handler runs.
            m_gameView.gold.Simulate(coins, screenPoint, CurrencyPositionType.ScreenPoint);

            base.OnGameCoinsAdded(coins, screenPoint);
        }

        protected override void OnCharacterGroundedChanged(bool grounded)
        {
            base.OnCharacterGroundedChanged(grounded);
            m_gameView.SetCanJump(grounded);
        }

        /// <summary>
        /// A new record is saved on a first completion, a shorter time or more stars. The saved
        /// record keeps the best of each separately: with a previous 3 stars in 50 s and a new 2
        /// stars in 40 s, it stores 3 stars and 40 s.
        /// </summary>
        protected override void OnGameDoorOpened()
        {
            base.OnGameDoorOpened();

            var newStars = GetCurrentStarsCount();
            // Truncated to whole seconds before being compared and saved.
            var newSeconds = (int)m_game.time;
            var isCompletedBefore = m_account.GetDataForLevel(m_bundle.levelDef.key) != null;

            var prevData = m_account.GetDataForLevel(m_bundle.levelDef.key);
            var prevStars = (prevData != null) ? prevData.stars : 0;
            // int.MaxValue when there is no record, so any time counts as better.
            var prevSeconds = (prevData != null) ? prevData.seconds : int.MaxValue;

            if (prevData == null || newSeconds < prevSeconds || newStars > prevStars)
            {
                m_rateUs.OnNewLevelComplete();

                m_account.SaveDataForLevel(m_bundle.levelDef.key, new LevelData
                {
                    stars = Math.Max(newStars, prevStars),
                    seconds = Mathf.Min(newSeconds, prevSeconds)
                });
            }

            // The next level in the chapter, if there is one, is added to the account on every
            // completion.
            var nextLevelInChapter = m_levelsRepo.GetNextLevelInChapter(m_bundle.levelDef);

            if (nextLevelInChapter != null)
            {
                m_account.AddLevel(nextLevelInChapter.key);
            }

            var bundle = new GameResultBundle();
            bundle.levelNum = m_bundle.levelNum;
            bundle.levelDef = m_bundle.levelDef;
            bundle.oldStars = prevStars;
            bundle.newStars = newStars;
            bundle.awards = GetAwards();

            // The result screen opens after one second; analytics below is sent right away.
            Timer.Delayed(1.0f, () =>
            {
                router.OpenGameResult(bundle);
            });

            m_analytics.LevelCompleted(bundle, newSeconds, isCompletedBefore);
        }

        /// <summary>
        /// Sets the Chest pause, remembers the id and kind, then shows the panel. If a hide was
        /// pending, the panel is already visible, so the hide is only cancelled.
        /// </summary>
        protected override void OnGameChestOpened(int id, Chest.Kind type)
        {
            base.OnGameChestOpened(id, type);
            m_game.SetPaused(GameControl.PauseMask.Chest, true);
            m_lastChestId = id;
            m_chestType.value = type;
            ShowView(m_gameView.chest, ref m_chestHideTimer);
        }

        /// <summary>
        /// Clears the Chest pause and hides the panel after one second, replacing any earlier hide
        /// timer.
        /// </summary>
        protected override void OnGameChestClosed(int id, Chest.Kind chestType)
        {
            base.OnGameChestClosed(id, chestType);

            UpdateTimer(ref m_chestHideTimer, Timer.Delayed(1, () =>
            {
                m_game.SetPaused(GameControl.PauseMask.Chest, false);
                m_gameView.chest.Hide();
                m_chestHideTimer = null;
            }));
        }

        /// <summary>
        /// Goes through InvokeGameQuery, so it may run only after the control mode is known. If a
        /// hide is pending, it is cancelled and the visible panel is left as it is instead of
        /// calling Show again.
        /// </summary>
        protected override void OnGameQueryOpened(int id)
        {
            base.OnGameQueryOpened(id);
            InvokeGameQuery(() =>
            {
                m_game.SetPaused(GameControl.PauseMask.Query, true);

                if (m_queryHideTimer != null)
                {
                    m_queryHideTimer.Dispose();
                    m_queryHideTimer = null;
                }
                else
                {
                    m_gameView.query.Show(id);
                }
            });
        }

        /// <summary>
        /// Schedules the Query unpause and panel hide after one second, replacing any earlier
        /// timer. A query opened within that second cancels it.
        /// </summary>
        protected override void OnGameQueryClosed(int id)
        {
            base.OnGameQueryClosed(id);
            InvokeGameQuery(() =>
            {
                if (m_queryHideTimer != null)
                {
                    m_queryHideTimer.Dispose();
                }

                m_queryHideTimer = Timer.Delayed(1, () =>
                {
                    m_game.SetPaused(GameControl.PauseMask.Query, false);
                    m_gameView.query.Hide();
                    m_queryHideTimer = null;
                });
            });
        }

        /// <summary>
        /// Gameplay freezes under the Death mask at once; the lose view appears after two seconds.
        /// </summary>
        protected override void OnCharacterDead()
        {
            base.OnCharacterDead();
            m_game.SetPaused(GameControl.PauseMask.Death, true);

            Timer.Delayed(2, () =>
            {
                m_loseView.Show();
            });
        }

        /// <summary>
        /// The thresholds are strict. With timeForThreeStars 30 and timeForTwoStars 60, time 29.9
        /// gives 3, time 30 gives 2 and time 60 gives 1.
        /// </summary>
        int GetCurrentStarsCount()
        {
            return (m_game.time < m_bundle.levelDef.timeForThreeStars) ? 3 :
                (m_game.time < m_bundle.levelDef.timeForTwoStars) ? 2 : 1;
        }

        /// <summary>
        /// Queues the action while m_pendingQueries exists and runs it at once after the flush.
        /// </summary>
        private void InvokeGameQuery(Action action)
        {
            if (m_pendingQueries != null)
            {
                m_pendingQueries.Add(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Disposes the old timer and stores the new one; passing null only cancels.
        /// </summary>
        private static void UpdateTimer(ref Timer timer, Timer newTimer)
        {
            if (timer != null)
            {
                timer.Dispose();
            }

            timer = newTimer;
        }

        /// <summary>
        /// Cancels a pending hide so the still-visible panel stays up; otherwise it shows the
        /// panel.
        /// </summary>
        private static void ShowView(IGameChestView view, ref Timer closingTimer)
        {
            if (closingTimer != null)
            {
                closingTimer.Dispose();
                closingTimer = null;
            }
            else
            {
                view.Show();
            }
        }
    }
}

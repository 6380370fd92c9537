/*
 * Drives the PvP screens and the race state machine. The scene tests start from home and tap a map
 * on the choose-mode view. A one-shot sceneLoaded handler then fills the loaded scene with a
 * start, a finish at x = 100, a trap and GameControl. Each test waits through the countdown or the
 * waiting state and checks the result that follows. The last test feeds PhotonNetwork.OnEventCall
 * directly to the client state machine and records the states it reports.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.model.shared.award;
using Assets.game.scenes.pvpChooseMode;
using Assets.game.scenes.pvpGame;
using Assets.game.views.alertBox;
using Assets.game.views.collection;
using Assets.game.views.pvpChooseMode;
using Assets.game.views.pvpGame;
using DraneTro.Unity;
using GetOverIt.Trap;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Pvp
{
    public class PvpTests : GameTest
    {
        private static void OpenChooseMode()
        {
            StartAtHome();
            router.OpenPvpChooseMode();
            Wait(1);
        }

        // The result view is internal to the game.
        private static Component ResultView()
        {
            return Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == "PvpGameResultView");
        }

        // The tap that loads a map, whose scene holds start, finish, a trap and GameControl once it is loaded.
        private static void TapMode(string button, string scene)
        {
            // build is declared before it is assigned so that the lambda can unsubscribe itself.
            UnityAction<Scene, LoadSceneMode> build = null;
            build = (loaded, mode) =>
            {
                // Scenes other than the tapped map are ignored, and the handler removes itself
                // first so the objects are added only once.
                if (loaded.name != scene) return;
                SceneManager.sceneLoaded -= build;
                new GameObject("StartPoint").AddComponent<StartPoint>();
                new GameObject("FinishPoint").AddComponent<FinishPoint>().transform.position = new Vector3(100, 0, 0);
                var trap = new GameObject("Trap");
                trap.AddComponent<RotateBehaviour>();
                trap.AddComponent<TrapAnimated>();
                new GameObject("GameControl").AddComponent<GameControl>();
            };
            // The handler is attached before the click because the scene loads during the wait
            // that follows.
            SceneManager.sceneLoaded += build;
            Click(View<PvpChooseModeView>(), button);
            Wait(1);
        }

        [Fact]
        public void ChooseModeThenARaceRunsFromTheBarrierToTheDoorAndTheResultLeadsBack()
        {
            OpenChooseMode();
            var choose = View<PvpChooseModeView>();
            Assert.Equal("0", Text(choose, "m_ratingText"));
            Click(choose, "m_editProfileButton");
            var alert = View<AlertInputBoxView>();
            Child(alert, "m_inputField").GetComponent<TMP_InputField>().text = "Racer";
            Click(alert, "m_positioveButton");
            Wait(1);
            Assert.Equal("Racer", account.userName.value);
            Assert.Equal("Racer", Text(View<PvpChooseModeView>(), "m_userName"));

            // A room of one is enough here; the shipped settings wait for a second player.
            var settings = LevelsDb.Load().Settings;
            // The settings are changed in place and set back to 2 in finally, even if an assertion
            // fails.
            settings.MinPlayersCount = 1;
            try
            {
                TapMode("m_raceButton", "Pvp_Duel");
                Assert.True(PvpManager.instance.inRoom);
                // The room is a networked one, not Photon's offline mode.
                Assert.False(PhotonNetwork.offlineMode);
                var game = View<PvpGameView>();
                Assert.Equal("Отсчет до начала игры", Text(game, "m_statusText"));
                var block = Object.FindObjectOfType<PvpBlock>();
                Assert.True(block.gameObject.activeSelf);
                // During the countdown the barrier stands on the start point and the trap's
                // rotation is off.
                Assert.Equal(Object.FindObjectOfType<StartPoint>().transform.position, block.transform.position);
                Assert.False(Object.FindObjectOfType<RotateBehaviour>().enabled);

                // Ten seconds cover the countdown; then the barrier hides, the trap turns and the
                // room is no longer visible.
                Wait(10);
                Assert.Equal("Игра", Text(game, "m_statusText"));
                Assert.False(block.gameObject.activeSelf);
                Assert.True(Object.FindObjectOfType<RotateBehaviour>().enabled);
                Assert.False(PhotonNetwork.room.IsVisible);

                var control = Object.FindObjectOfType<GameControl>();
                control.Character.transform.position = new Vector3(25, 0, 0);
                Wait(Frame);
                // The start is at the origin and the finish is at x = 100, so x = 25 reads as
                // 0.25, compared to 3 decimal places.
                Assert.Equal(0.25f, Child(game, "m_progressSlider").GetComponent<UnityEngine.UI.Slider>().value, 3);
                control.OpenDoor(control.Character);
                Wait(1);
                Assert.Equal("Игра окончена", Text(game, "m_statusText"));
            }
            finally
            {
                settings.MinPlayersCount = 2;
            }

            // Nothing places the racers, so the race ends as a loss without rating or awards.
            Wait(6);
            // After six more seconds the client is disconnected and the result view is open.
            Assert.False(PvpManager.instance.isConnected);
            var result = ResultView();
            Assert.Equal("0е Место!", Text(result, "m_titleText"));
            Assert.Equal("0", Text(result, "m_ratingText"));
            Click(result, "m_OkButton");
            Wait(1);
            Assert.Equal(0, account.rating.value);
            Assert.NotNull(View<PvpChooseModeView>());
        }

        [Fact]
        public void ARoomOfOneWaitsForPlayersAndQuitEndsTheRaceAsALoss()
        {
            OpenChooseMode();
            TapMode("m_deadraceButton", "Pvp_Race");
            var game = View<PvpGameView>();
            // With the two-player minimum, after 15 seconds the room of one is still waiting
            // behind the barrier.
            Wait(15);
            Assert.Equal("Ожидание игроков...", Text(game, "m_statusText"));
            Assert.True(Object.FindObjectOfType<PvpBlock>().gameObject.activeSelf);

            // Closing the game leaves the room and still opens the result, at place 0.
            Click(game, "m_closeButton");
            Wait(1);
            Assert.False(PvpManager.instance.inRoom);
            Assert.Equal("0е Место!", Text(ResultView(), "m_titleText"));
        }

        [Fact]
        public void AWinShowsItsGoldAsCurrencyAndOkGrantsRatingAndGoldOnce()
        {
            OpenChooseMode();
            var gold = account.gold.value;
            // The result is opened straight from the router with a win in place 2 and no race.
            router.OpenPvpGameResult(new PvpGameResultBundle
            {
                isWin = true,
                position = 2,
                rating = 15,
                awards = new[] { AwardDef.NewGoldAward(40) }
            });
            Wait(1);
            var result = ResultView();
            Assert.Equal("2е Место!", Text(result, "m_titleText"));
            Assert.Equal("+15", Text(result, "m_ratingText"));
            var tile = View<CollectionCurrencyView>();
            Assert.Equal("40", Text(tile, "m_amount"));
            Assert.NotNull(Child(tile, "m_gold"));

            // The two Ok presses must still grant the 15 rating and the 40 gold only once.
            Click(result, "m_OkButton");
            Click(result, "m_OkButton");
            Wait(1);
            Assert.Equal(15, account.rating.value);
            Assert.Equal(gold + 40, account.gold.value);
            Assert.Equal("15", Text(View<PvpChooseModeView>(), "m_ratingText"));
        }

        [Fact]
        public void TheClientFollowsTheMastersEventsAndOpensTheBarrierAtTheStart()
        {
            new GameObject("StartPoint").AddComponent<StartPoint>();
            var states = new List<string>();
            var begun = 0;
            var completed = 0;
            // The first and third callbacks count begun and completed, the second always returns
            // false, and the fourth ignores its argument.
            var machine = new PvpGameStateMachineClient(new PvpGameStateMachine.Settings(), () => begun++, () => false, () => completed++, t => { });
            machine.Listen(states.Add);
            machine.Start();
            var block = Object.FindObjectOfType<PvpBlock>();
            Assert.True(block.gameObject.activeSelf);

            // A call with first argument 1 leaves begun at 0. The calls with first argument 0 that
            // follow start the race once, lift the barrier and later complete it.
            PhotonNetwork.OnEventCall(1, new byte[] { 2 }, 1);
            Assert.Equal(0, begun);
            PhotonNetwork.OnEventCall(0, new byte[] { 1 }, 1);
            PhotonNetwork.OnEventCall(0, new byte[] { 2 }, 1);
            Assert.Equal(1, begun);
            Assert.False(block.gameObject.activeSelf);
            PhotonNetwork.OnEventCall(0, new byte[] { 3 }, 1);
            // Completion comes between 4 and 6 seconds after the last event: none after 4 seconds,
            // one after 6.
            Wait(4);
            Assert.Equal(0, completed);
            Wait(2);
            Assert.Equal(1, completed);
            Assert.Equal(new[] { "Ожидание игроков...", "Отсчет до начала игры", "Игра", "Игра окончена" }, states);
            // Once complete it stops listening.
            PhotonNetwork.OnEventCall?.Invoke(0, new byte[] { 2 }, 1);
            // begun stays at 1 because the late call reached no handler of the client; the ?.
            // keeps the call from throwing if no handler is left.
            Assert.Equal(1, begun);
        }
    }
}

using Assets.game;
using Assets.game.logic.account;
using Assets.game.logic.levelsRepo;
using Assets.game.model.levels;
using Assets.game.views.chest;
using Assets.game.views.game;
using Assets.game.views.gameChooseControl;
using Assets.game.views.gameLose;
using Assets.game.views.gameResult;
using DraneTro.Ads;
using DraneTro.Ads.AdMob;
using DraneTro.Localization;
using DraneTro.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Gameplay
{
    // The single level through SingleGameScene; the level scene is not written, so its objects are
    // built by the test when the scene loads, as the scene would hold them.
    public class SingleGameTests : GameTest
    {
        private GameControl m_game;
        private LevelDef m_level;

        // Opens the first level as LevelInfo's Play does.
        private void OpenLevel()
        {
            StartAtHome();
            m_level = Locator.Resolve<LevelsRepo>().GetChapters()[0].levels[0];
            UnityAction<Scene, LoadSceneMode> build = (scene, mode) => m_game = Level.Build();
            SceneManager.sceneLoaded += build;
            router.OpenPlayground(new SingleGameBundle(m_level, 1));
            Wait(2);
            SceneManager.sceneLoaded -= build;
        }

        [Fact]
        public void ALevelFromControlChoiceThroughChestDeathAndDoorToItsResult()
        {
            OpenLevel();
            Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
            // The first level ever asks for the controls, with the level held until they are chosen.
            Assert.True(m_game.IsPaused(GameControl.PauseMask.Gameplay));
            Click(View<GameChooseControlView>(), "m_joystickButton");
            Assert.Null(View<GameChooseControlView>());
            Assert.False(m_game.IsPaused());
            var view = View<GameView>();
            Assert.NotNull(Child(view, "m_joystickView"));

            // Coins picked up in front of the camera fly to the header's gold, which counts them as they land.
            Assert.Equal("0", Text(view.gold, "m_amount"));
            m_game.AddCoin(5, m_game.Character.transform.position + Vector3.forward * 10);
            Wait(1);
            Assert.Equal("5", Text(view.gold, "m_amount"));

            // A chest: its panel holds the level; the unlock plays a rewarded ad and its award is shown, then grabbed.
            m_game.OpenChest(7, Chest.Kind.Wooden);
            Wait(1);
            Assert.True(m_game.IsPaused(GameControl.PauseMask.Chest));
            Click(view, "m_unlockButton");
            Wait(1);
            Assert.True(Object.FindObjectOfType<Chest>().unlocked);
            Click(View<ChestView>(), "m_grabButton");
            Wait(1);
            Assert.Null(View<ChestView>());
            Assert.False(m_game.IsPaused());

            // Death: the lose view two seconds later; relive through a rewarded ad.
            m_game.Character.GetComponent<CharacterDeath>().Kill(Object.FindObjectOfType<StartPoint>().transform);
            Wait(1);
            Assert.Null(View<GameLoseView>());
            Wait(1.5f);
            Assert.False(m_game.CharacterControls.enabled);
            Click(View<GameLoseView>(), "m_reliveButton");
            Wait(1);
            Assert.True(m_game.CharacterControls.enabled);
            Assert.Null(View<GameLoseView>());
            Assert.False(m_game.IsPaused());

            // The door: three stars under 40 s, the next level opens, and the result grants the coins.
            m_game.OpenDoor(m_game.Character);
            Wait(2);
            Assert.Equal(3, account.GetDataForLevel("level_1").stars);
            Assert.True(account.HasLevel(Locator.Resolve<LevelsRepo>().GetChapters()[0].levels[1]));
            var gold = account.gold.value;
            Click(View<GameResultView>(), "m_takeButton");
            Wait(1);
            Assert.Equal(gold + 5 + 10 + 15 + 25, account.gold.value);
        }

        [Fact]
        public void TheClockCountsOnlyUnpausedTimeAndAFinishKeepsTheBestStarsAndTime()
        {
            PlayerPrefs.SetInt("game_control_type", (int)GameControlMode.Finger);
            OpenLevel();
            account.SaveDataForLevel("level_1", new LevelData { stars = 3, seconds = 50 });
            // A chosen control mode starts the level at once, without the joystick.
            Assert.Null(View<GameChooseControlView>());
            Assert.False(m_game.IsPaused());
            var view = View<GameView>();
            Assert.Null(Child(view, "m_joystickView"));

            Back();
            Assert.True(m_game.IsPaused(GameControl.PauseMask.Gameplay));
            Wait(10);
            Click(View<GamePauseView>(), "m_resumeButton");
            Wait(45);
            Assert.InRange(m_game.time, 46, 49);
            Assert.Equal("2", Text(view, "m_stars"));
            Assert.InRange(Child(view, "m_timeSlider").GetComponent<Slider>().value, 0.34f, 0.39f);

            m_game.OpenDoor(m_game.Character);
            Wait(2);
            var data = account.GetDataForLevel("level_1");
            Assert.Equal(3, data.stars);
            Assert.InRange(data.seconds, 46, 49);
            Assert.NotNull(View<GameResultView>());
        }

        [Fact]
        public void TheHammerFollowsTheJoystickAndComesBackOnRelease()
        {
            PlayerPrefs.SetInt("game_control_type", (int)GameControlMode.Joystick);
            OpenLevel();
            var joystick = Child(View<GameView>(), "m_joystickView").GetComponent<GameJoystickView>();
            var stickBase = Child(joystick, "joystickBG").transform.position;
            ((IDragHandler)joystick).OnDrag(new PointerEventData { position = new Vector2(stickBase.x + 10, stickBase.y) });
            Wait(1);
            var hammer = m_game.Character.m_hammer;
            Assert.True(hammer.localPosition.x > 1);
            ((IPointerUpHandler)joystick).OnPointerUp(new PointerEventData());
            Wait(1);
            Assert.True(hammer.localPosition.magnitude < 0.1f);
        }

        [Fact]
        public void TheHammerSwingsTowardAFingerHeldOnTheScreen()
        {
            PlayerPrefs.SetInt("game_control_type", (int)GameControlMode.Finger);
            OpenLevel();
            // The camera prefab stands back from the character, as the level's would.
            var camera = Object.FindObjectOfType<Camera>();
            camera.transform.position -= Vector3.forward * 10;
            camera.GetComponent<CameraFollow>().SetTarget(m_game.Character.transform);
            var body = camera.WorldToScreenPoint(m_game.Character.transform.position);
            Input.SetMouse(body + new Vector3(0, 270, 0), true);
            Wait(1);
            Input.SetMouse(Vector3.zero, false);
            var hammer = m_game.Character.m_hammer.localPosition;
            Assert.True(hammer.y > 1 && System.Math.Abs(hammer.x) < 0.1f);
        }

        [Fact]
        public void AChestAdClosedEarlyGivesNothingAndTheLevelGoesOn()
        {
            PlayerPrefs.SetInt("game_control_type", (int)GameControlMode.Joystick);
            OpenLevel();
            var ads = (AdMobAdsService)Locator.Resolve<IAdsService>();
            System.EventHandler<System.EventArgs> close = ads.HandleRewardBasedVideoClosed;
            RewardBasedVideoAd.Instance.OnAdOpening += close;
            m_game.OpenChest(7, Chest.Kind.Wooden);
            Wait(1);
            Click(View<GameView>(), "m_unlockButton");
            Wait(1);
            RewardBasedVideoAd.Instance.OnAdOpening -= close;
            Assert.Null(View<ChestView>());
            Assert.False(m_game.IsPaused());
        }

        [Fact]
        public void AChestLeftUnopenedLetsTheLevelGoOnASecondLater()
        {
            PlayerPrefs.SetInt("game_control_type", (int)GameControlMode.Joystick);
            OpenLevel();
            // The character (tagged Player, as its prefab is) walks into the chest and out again.
            var character = m_game.Character.transform;
            character.tag = "Player";
            Object.FindObjectOfType<Chest>().m_kind = Chest.Kind.Golden;
            character.position = new Vector3(10, 1, 0);
            Wait(0.5f);
            var chest = View<GameChestView>();
            Assert.Equal("GAME_GOLDEN_CHEST_TITLE".Localize(), Text(chest, "m_titleText"));
            character.position = new Vector3(2, 1, 0);
            // Coming back within the second keeps the panel up.
            Wait(0.5f);
            character.position = new Vector3(10, 1, 0);
            Wait(1);
            Assert.True(m_game.IsPaused(GameControl.PauseMask.Chest));
            Assert.NotNull(View<GameChestView>());
            character.position = new Vector3(2, 1, 0);
            Wait(1.1f);
            Assert.False(m_game.IsPaused());
            Assert.Null(View<GameChestView>());
            Assert.False(Object.FindObjectOfType<Chest>().unlocked);
        }
    }
}

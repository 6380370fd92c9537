/*
 * Checks the settings screen opened from the header: the sound and effects toggles, language
 * switching, control mode, authors, restore, account reset and the quest panel with its skip.
 * OpenSettings starts at Home and taps the header's settings button. Answer reads an alert's
 * message before tapping one of its buttons, so one call checks both the text and the outcome.
 * Gold is traced from the starting 300 through quest rewards and skip costs. The reset test reads
 * PlayerPrefs and ShellTest's quit flag.
 */
using Assets.game;
using Assets.game.model.shared.award;
using Assets.game.views.alertBox;
using Assets.game.views.authors;
using Assets.game.views.currencies;
using Assets.game.views.gameChooseControl;
using Assets.game.views.questCompleted;
using Assets.game.views.questNext;
using Assets.game.views.settings;
using Assets.game.views.storeGrab;
using DraneTro.Audio;
using UnityEngine;
using Xunit;

namespace Game.Tests.Shell
{
    public class SettingsTests : ShellTest
    {
        private static SettingsView OpenSettings()
        {
            StartAtHome();
            Click(View<CurrenciesView>(), "m_settingsButton");
            return View<SettingsView>();
        }

        // Answers the alert on the screen with that button and returns its message.
        private static string Answer(string button)
        {
            var alert = View<AlertBoxView>();
            // The message is read before the click, because the alert is gone afterwards.
            var message = Text(alert, "m_message");
            Click(alert, button);
            return message;
        }

        [Fact]
        public void SoundEffectsAndLanguageSwitchAndTheTextsFollow()
        {
            var settings = OpenSettings();
            Assert.Equal("On", Text(settings, "m_soundText"));
            // The sound button mutes the MUSIC audio group and its label turns to Off.
            Click(settings, "m_soundButton");
            Assert.True(Audio.isGroupMuted(Defines.AudioTags.MUSIC));
            Assert.Equal("Off", Text(settings, "m_soundText"));
            Assert.Equal("On", Text(settings, "m_effectsText"));
            Click(settings, "m_effectsButton");
            Assert.True(Audio.isGroupMuted(Defines.AudioTags.EFFECTS));
            Assert.Equal("Off", Text(settings, "m_effectsText"));
            // A second tap unmutes music, while effects stay muted.
            Click(settings, "m_soundButton");
            Assert.False(Audio.isGroupMuted(Defines.AudioTags.MUSIC));
            Assert.Equal("On", Text(settings, "m_soundText"));

            Click(settings, "m_langButton");
            // The view is looked up again after the switch because the screen is rebuilt; the
            // quest text follows the language too.
            settings = View<SettingsView>();
            Assert.Equal("Русский", Text(settings, "m_langText"));
            Assert.Equal("Соберите 2 ножа", Text(settings, "m_questText"));
            Click(settings, "m_langButton");
            Assert.Equal("English", Text(View<SettingsView>(), "m_langText"));
            // The rebuilt screen replaces the old one: one back leaves the settings.
            Back();
            Assert.Null(View<SettingsView>());
        }

        [Fact]
        public void ControlModeAuthorsAndRestoreOpenTheirScreens()
        {
            var settings = OpenSettings();
            Click(settings, "m_controlModeButton");
            // Choosing finger closes the chooser and stores the mode's int under
            // game_control_type. The default of -1 makes a missing key fail the check.
            Click(View<GameChooseControlView>(), "m_fingerButton");
            Assert.Null(View<GameChooseControlView>());
            Assert.Equal((int)GameControlMode.Finger, PlayerPrefs.GetInt("game_control_type", -1));

            Click(settings, "m_authorsButton");
            Assert.NotNull(View<AuthorsView>());
            Back();
            Assert.Null(View<AuthorsView>());
            Assert.NotNull(View<SettingsView>());

            // The billing stand-in restores nothing.
            Click(settings, "m_restoreButton");
            // Restore reports its count in an alert, which is zero here, and answering leaves the
            // settings open.
            Assert.Equal("Purchases restored: 0", Answer("m_positioveButton"));
            Assert.Null(View<AlertBoxView>());
            Assert.NotNull(View<SettingsView>());

            // The header's back button goes back as the Escape key does.
            Click(View<CurrenciesView>(), "m_backButton");
            Assert.Null(View<SettingsView>());
        }

        [Fact]
        public void ResetAccountClearsTheStorageAndQuitsOnlyWhenConfirmed()
        {
            var settings = OpenSettings();
            Click(settings, "m_resetAccountButton");
            // The negative answer keeps the stored "wb.d" key and does not quit.
            Answer("m_negativeButton");
            Assert.Null(View<AlertBoxView>());
            Assert.True(PlayerPrefs.HasKey("wb.d"));
            Assert.False(quit);

            Click(settings, "m_resetAccountButton");
            Assert.Equal("All your progress will be lost and the game will close. Continue?", Answer("m_positioveButton"));
            // Confirming removes that key and quits the game.
            Assert.False(PlayerPrefs.HasKey("wb.d"));
            Assert.True(quit);
        }

        [Fact]
        public void AnOpenQuestCompletesWithItsGoldAndTheNextQuestFollows()
        {
            var settings = OpenSettings();
            // The first of five quests asks for 2 knives, and a fresh account holds 1.
            Assert.Equal("Quest 1/5", Text(settings, "m_questTitle"));
            Assert.Equal("Collect 2 knives", Text(settings, "m_questText"));
            Assert.Equal("1/2", Text(settings, "m_questNumber"));
            // One more knife completes the quest, so the count reads 2/2.
            account.AddAward(AwardDef.NewKnifeAward("knife_kitchen"));
            Wait(Frame);
            Assert.Equal("2/2", Text(settings, "m_questNumber"));

            // On a finished quest, skip goes straight to the completed popup with no cost alert.
            Click(settings, "m_skipQuestButton");
            Assert.Equal("Quest 1/5", Text(View<QuestCompletedView>(), "m_questTitle"));
            // The completed popup closes by itself within 2.1 seconds, and the reward popup
            // follows.
            Wait(2.1f);
            Assert.Null(View<QuestCompletedView>());
            var grab = View<StoreGrabView>();
            Assert.Equal("Quest completed!", Text(grab, "m_title"));
            Assert.Equal("x100", Text(grab, "m_amountText"));
            Click(grab, "m_grabButton");
            // Grabbing the reward adds 100, so 300 + 100 = 400.
            Assert.Equal(400, account.gold.value);
            Assert.Equal("Collect 2 boxes", Text(View<QuestNextView>(), "m_questDesc"));
            // The next-quest popup also closes by itself, and the panel moves on to quest 2.
            Wait(2.1f);
            Assert.Null(View<QuestNextView>());
            Assert.Equal("Quest 2/5", Text(settings, "m_questTitle"));
        }

        [Fact]
        public void SkippingALockedQuestCostsGoldOnlyWhenConfirmedAndAffordable()
        {
            var settings = OpenSettings();
            Click(settings, "m_skipQuestButton");
            // Declining the 300-gold offer leaves gold at 300.
            Assert.Equal("Skip this quest for 300 gold?", Answer("m_negativeButton"));
            Assert.Equal(300, account.gold.value);

            // At 299 gold, one short of the cost, confirming the skip brings a second alert that
            // refuses it.
            account.DecrementGold(1);
            Click(settings, "m_skipQuestButton");
            Answer("m_positioveButton");
            // The refusal alert closes, and nothing is charged or advanced.
            Assert.Equal("You do not have enough gold to skip this quest.", Answer("m_positioveButton"));
            Assert.Null(View<AlertBoxView>());
            Assert.Equal(299, account.gold.value);
            Assert.Equal("Quest 1/5", Text(settings, "m_questTitle"));
            Assert.Null(View<QuestCompletedView>());

            // One more gold brings the balance back to exactly the 300 the skip costs.
            account.AddAward(AwardDef.NewGoldAward(1));
            Click(settings, "m_skipQuestButton");
            Answer("m_positioveButton");
            // The skip is paid in full: 300 - 300 = 0.
            Assert.Equal(0, account.gold.value);
            Assert.NotNull(View<QuestCompletedView>());
            Wait(2.1f);
            // A bought skip pays no quest gold: the next quest follows at once.
            Assert.Null(View<StoreGrabView>());
            Assert.Equal("Collect 2 boxes", Text(View<QuestNextView>(), "m_questDesc"));
            Wait(2.1f);
            Assert.Equal("Quest 2/5", Text(settings, "m_questTitle"));
            Assert.Equal(0, account.gold.value);
        }
    }
}

/*
 * Drives the alert, input alert and rate-us dialogs through their buttons and the back action, and
 * checks what each dialog's future resolves with. Each test starts at Home and opens a dialog
 * through the router or a game command. It then taps a named child or goes back, checks whether
 * the view is gone, and checks which value reached the Then callback. The rate-us tests also read
 * the RateUs flag shouldShowRateUs before and after answering, and they keep any failure of the
 * rating command in a field.
 */
using System;
using System.Linq;
using Assets.game;
using Assets.game.logic.rateUs;
using Assets.game.views.alertBox;
using Assets.game.views.rateUs;
using DraneTro.Async;
using DraneTro.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Shell
{
    public class DialogTests : ShellTest
    {
        [Fact]
        public void AlertButtonsReportPositiveNegativeOrCancel()
        {
            StartAtHome();
            // Four answers are tried in one test: the positive, negative and close buttons, and
            // the back action. The alert is reopened for each of them.
            foreach (var answer in new[] { "m_positioveButton", "m_negativeButton", "m_closeButton", "back" })
            {
                // Null means no answer yet, so the final assertion can tell an unresolved future
                // apart from Cancel.
                AlertButton? result = null;
                router.Alert("Title", "Message", true, "Yes", "No").Then(button => { result = button; });
                var alert = View<AlertBoxView>();
                Assert.Equal("Message", Text(alert, "m_message"));
                Assert.Equal("No", Text(alert, "m_negativeText"));
                // On a cancellable alert, back is treated like the close button.
                if (answer == "back") Back();
                else Click(alert, answer);
                Assert.Null(View<AlertBoxView>());
                // Only the positive and negative buttons have their own values; close and back
                // both map to Cancel.
                var expected = answer == "m_positioveButton" ? AlertButton.Positive : answer == "m_negativeButton" ? AlertButton.Negative : AlertButton.Cancel;
                Assert.Equal(expected, result);
            }
        }

        [Fact]
        public void AnAlertThatCannotBeCancelledStaysOnCloseAndBack()
        {
            StartAtHome();
            AlertButton? result = null;
            // Passing false as the third argument makes this alert not cancellable, and only one
            // button text is given.
            router.Alert("Title", "Message", false, "Yes").Then(button => { result = button; });
            Click(View<AlertBoxView>(), "m_closeButton");
            Back();
            Assert.NotNull(View<AlertBoxView>());
            // After close and back, the future is still unresolved.
            Assert.Null(result);
            Click(View<AlertBoxView>(), "m_positioveButton");
            Assert.Equal(AlertButton.Positive, result);
        }

        [Fact]
        public void TheInputAlertReturnsTheTypedTextAndCancelReturnsNone()
        {
            StartAtHome();
            foreach (var answer in new[] { "m_positioveButton", "m_negativeButton", "back" })
            {
                // This starting value differs from both real outcomes, the typed text and null, so
                // an unresolved future fails the check.
                var result = "unanswered";
                router.InputAlert("Name", "Your name", "Letters only", "Ann", "OK", "Cancel").Then(text => { result = text; });
                var alert = View<AlertInputBoxView>();
                var field = alert.m_inputField;
                Assert.Equal("Ann", field.text);
                // The field's text is changed in code before answering, and only the positive
                // button returns it.
                field.text = "Bob";
                Wait(Frame);
                if (answer == "back") Back();
                else Click(alert, answer);
                Assert.Null(View<AlertInputBoxView>());
                // The positive button returns the edited "Bob", not the initial "Ann"; negative
                // and back both give null.
                Assert.Equal(answer == "m_positioveButton" ? "Bob" : null, result);
            }
        }

        private Exception m_error;

        // Runs the command the level result runs to ask for a rating; a failure is kept for the test to see.
        private void ShowRateUs()
        {
            // The command type is looked up by name in the game assembly and built with the router
            // as its only constructor argument. Its parameterless Execute returns a Future.
            var command = typeof(AppSettings).Assembly.GetType("Assets.game.scenes.commands.ShowRateUsCommand");
            var future = (Future)command.GetMethod("Execute").Invoke(Activator.CreateInstance(command, router), null);
            // A failure is stored rather than thrown, and each rate-us test asserts at its end
            // that the field is still null.
            future.Catch(e => m_error = e);
        }

        // A tap on the star button of that count.
        private static void Stars(int count)
        {
            // Star buttons are indexed from zero, so Stars(5) taps m_starButtons[4].
            Click(View<RateUsView>(), "m_starButtons[" + (count - 1) + "]");
        }

        [Fact]
        public void RatingFiveStarsCompletesTheRateUsWithTheCount()
        {
            StartAtHome();
            var rateUs = Locator.Resolve<RateUs>();
            // After three completed levels shouldShowRateUs is true, which the next line checks.
            for (var i = 0; i < 3; i++) rateUs.OnNewLevelComplete();
            Assert.True(rateUs.shouldShowRateUs);
            ShowRateUs();
            var view = View<RateUsView>();
            // The rate button stays disabled until a star is chosen.
            Assert.False(view.m_rateUsButton.interactable);
            Stars(5);
            Assert.True(view.m_rateUsButton.interactable);
            Click(view, "m_rateUsButton");
            Assert.Null(View<RateUsView>());
            // A five-star answer clears shouldShowRateUs.
            Assert.False(rateUs.shouldShowRateUs);
            Assert.Null(m_error);
        }

        [Fact]
        public void FewerStarsDoNotMarkRatedAndCancelCompletesWithNone()
        {
            StartAtHome();
            var rateUs = Locator.Resolve<RateUs>();
            for (var i = 0; i < 3; i++) rateUs.OnNewLevelComplete();
            // This starts at 0 rather than null, so the later null check proves that the cancel
            // set it.
            int? result = 0;
            router.OpenRateUs().Then(stars => { result = stars; });
            var on = new Sprite();
            // Each star set's images are replaced by a single "on" entry with this sprite, so a
            // lit star can be recognised by comparing its Image sprite to it.
            foreach (var set in View<RateUsView>().m_starSets) set.m_images = new[] { new ImageSet.Entry { key = "on", sprite = on } };
            Stars(4);
            // The stars up to the chosen one light up.
            Assert.Equal(new[] { true, true, true, true, false }, View<RateUsView>().m_starSets.Select(set => set.GetComponent<Image>().sprite == on));
            // Back does nothing until the player answers.
            Back();
            // Back left the view open, so this tap is what answers with 4 stars.
            Click(View<RateUsView>(), "m_rateUsButton");
            Assert.Equal(4, result);
            // A four-star answer through the router leaves shouldShowRateUs set.
            Assert.True(rateUs.shouldShowRateUs);

            // A four-star answer through the command also leaves it set.
            ShowRateUs();
            Stars(4);
            Click(View<RateUsView>(), "m_rateUsButton");
            Assert.True(rateUs.shouldShowRateUs);

            router.OpenRateUs().Then(stars => { result = stars; });
            Click(View<RateUsView>(), "m_cancelButton");
            // Cancel through the router resolves with null.
            Assert.Null(result);
            ShowRateUs();
            Click(View<RateUsView>(), "m_cancelButton");
            Assert.Null(View<RateUsView>());
            // Unlike a four-star answer, a cancel through the command clears shouldShowRateUs.
            Assert.False(rateUs.shouldShowRateUs);
            Assert.Null(m_error);
        }
    }
}

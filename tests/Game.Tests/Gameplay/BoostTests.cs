/*
 * Tests the boost widgets of the level HUD (jetpack, low gravity, box drop and the boost panel) on
 * objects built in code. Widget fills a component's public Image, Text and GameObject fields with
 * new objects, and each test calls the handlers directly while stepping frames. The jetpack and
 * box flags are static and gravity is global physics state, so the constructor resets them before
 * every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Gameplay
{
    // The boost widgets of the level's HUD on objects the test builds; the buttons call them as
    // their OnClick and pointer events would.
    public class BoostTests : EngineTest
    {
        public BoostTests()
        {
            JetPack.use = false;
            Box.createBox = false;
            // -21 is the heavy pull that the gravity widget restores after its low-gravity time.
            Physics.gravity = new Vector3(0, -21, 0);
        }

        private static T Widget<T>() where T : MonoBehaviour
        {
            var widget = new GameObject(typeof(T).Name).AddComponent<T>();
            // Only public fields of those three types are filled; every other field keeps its
            // default.
            foreach (var field in typeof(T).GetFields())
            {
                if (field.FieldType == typeof(Image)) field.SetValue(widget, new GameObject(field.Name).AddComponent<Image>());
                if (field.FieldType == typeof(Text)) field.SetValue(widget, new GameObject(field.Name).AddComponent<Text>());
                if (field.FieldType == typeof(GameObject)) field.SetValue(widget, new GameObject(field.Name));
            }
            return widget;
        }

        [Fact]
        public void TheJetpackThrustsWhileHeldForItsTimeThenCoolsDownAndLastsLonger()
        {
            var ui = Widget<JetPackUI>();
            var body = new GameObject("Character");
            body.AddComponent<Rigidbody>();
            var jetpack = body.AddComponent<JetPack>();
            var nozzle = new GameObject("Nozzle");
            nozzle.transform.SetParent(body.transform);
            nozzle.transform.localPosition = new Vector3(0, -1, 0);
            jetpack.particleSystem = nozzle.AddComponent<ParticleSystem>();
            // One frame lets the new components run before the first press.
            Frames.Step(Frame);

            ui.OnPointerDown(new PointerEventData());
            Wait(1);
            Assert.True(JetPack.use);
            // Pushed away from the nozzle, with two particles a step.
            Assert.True(body.GetComponent<Rigidbody>().velocity.y > 50);
            // 30 steps of 1/30 s at two particles each make about 60.
            Assert.InRange(jetpack.particleSystem.particleCount, 50, 70);
            ui.OnPointerUp(new PointerEventData());
            Frames.Step(Frame);
            Assert.False(JetPack.use);
            // One of the five seconds is used, so about 4 remain.
            Assert.InRange(ui.timer, 3.9f, 4.1f);

            // Held again, the rest of the five seconds runs out: off, blue, cooling down.
            ui.OnPointerDown(new PointerEventData());
            // 4.2 s outlasts the 4 s left, so the jetpack stops on its own.
            Wait(4.2f);
            Assert.False(JetPack.use);
            Assert.Equal(new Color(0f, 0f, 1f, 1f), ui.progressBar.color);
            ui.OnPointerUp(new PointerEventData());
            ui.OnPointerDown(new PointerEventData());
            Wait(1);
            // A press during the cooldown does not start it.
            Assert.False(JetPack.use);
            Wait(2.1f);
            // About 3.3 s after the time ran out the cooldown is over: the counter reads 10 and
            // the bar is red and full.
            Assert.Equal("10", ui.numberOfSec.text);
            Assert.Equal(new Color(1f, 0f, 0f, 1f), ui.progressBar.color);
            Assert.Equal(1f, ui.progressBar.fillAmount);
        }

        [Fact]
        public void LowGravityLastsItsTimeThenTheHeavyPullComesBackAndAPressWhileCoolingIsIgnored()
        {
            var ui = Widget<GravityUI>();
            Frames.Step(Frame);
            ui.OffGravity();
            // Low gravity sets the pull to -6 and shows the label for about 5 s.
            Assert.Equal(new Vector3(0, -6, 0), Physics.gravity);
            Assert.True(ui.label.activeSelf);
            Wait(5.1f);
            Assert.Equal(new Vector3(0, -21, 0), Physics.gravity);
            Assert.False(ui.label.activeSelf);
            ui.OffGravity();
            // A press just after low gravity ends is ignored while the widget cools down.
            Assert.Equal(new Vector3(0, -21, 0), Physics.gravity);
            Wait(3.1f);
            Assert.Equal("10", ui.numberOfSec.text);
            ui.OffGravity();
            Wait(9.9f);
            // The next use lasts longer: still -6 after 9.9 s, back to -21 by 10.1 s.
            Assert.Equal(new Vector3(0, -6, 0), Physics.gravity);
            Wait(0.2f);
            Assert.Equal(new Vector3(0, -21, 0), Physics.gravity);
        }

        [Fact]
        public void BoxesDropAboveTheCharacterAndOnlyTheLastFiveStay()
        {
            var ui = Widget<BoxUI>();
            var template = new GameObject("Crate");
            var box = new GameObject("Character").AddComponent<Box>();
            // Boxes appear one unit above the character, at (3, 3, 0).
            box.transform.position = new Vector3(3, 2, 0);
            box.boxPrefab = template;
            Frames.Step(Frame);

            GameObject first = null;
            for (var i = 0; i < 6; i++)
            {
                ui.CreateBox();
                Wait(0.1f);
                // Slot 0 holds the first box made.
                if (i == 0) first = box.arrayBox[0];
            }
            Assert.Equal("Box - 5 (max)", ui.counter.text);
            Assert.Equal(new Vector3(3, 3, 0), first.transform.position);
            // The sixth took the first one's slot.
            Assert.Equal(5, box.arrayBox.Count(b => b != null));
            // Unity's overloaded == reports a destroyed object as null.
            Assert.True(first == null);
            // Only the clones count; the template is named "Crate", without the suffix.
            Assert.Equal(5, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Crate(Clone)"));
        }

        [Fact]
        public void ThePanelDimsTheHudWhileOpenAndShowsTheBoostPicked()
        {
            var panel = Widget<ControlPanelBoost>();
            panel.gameObject.AddComponent<CanvasGroup>();
            Frames.Step(Frame);
            panel.OnOffPanel();
            Assert.True(panel.panel.activeSelf);
            // Opening the panel dims the HUD group to 0.4.
            Assert.Equal(0.4f, panel.GetComponent<CanvasGroup>().alpha);
            Assert.False(panel.boost_JetPack.activeSelf);
            // Choice 3 closes the panel, shows the box boost, hides the gravity boost and restores
            // full alpha.
            panel.ChangeBoost(3);
            Assert.False(panel.panel.activeSelf);
            Assert.True(panel.boost_Box.activeSelf);
            Assert.False(panel.boost_Gravity.activeSelf);
            Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);
        }
    }
}

/*
 * Tests the interface scripts: the gaze button that presses after being looked at, the character
 * selection screen and the start-up choice of language. Buttons are built from a GameObject with
 * Button, Image and a child Text. Gaze is simulated by sending OnMouseEnter and OnMouseExit, and
 * time passes through Scene.RunFor and Scene.RunUntil. Played sounds are counted from the lines in
 * Scene.Printed. Selection wires up the selection screen with one animator, two voice clips and a
 * hidden start button for each hero.
 */
using System;
using System.Globalization;
using System.Linq;
using Assets._Project.Scripts;
using Assets.Scripts;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class InterfaceTests
    {
        /// <summary>
        /// The invoker calls Press by name, so it can stay private; Presses counts how often it
        /// ran.
        /// </summary>
        class Target : MonoBehaviour
        {
            public int Presses;

            void Press()
            {
                Presses++;
            }
        }

        /// <summary>
        /// Points the invoker at target.Press with the given activate time, then runs one frame so
        /// its start-up is done before the test gazes.
        /// </summary>
        static OnGazeActionInvoker GazeButton(Target target, float activateTime)
        {
            var buttonObject = new GameObject("Button");
            buttonObject.AddComponent<Button>();
            buttonObject.AddComponent<Image>();
            var label = new GameObject("Label");
            label.transform.parent = buttonObject.transform;
            label.AddComponent<Text>();
            var invoker = buttonObject.AddComponent<OnGazeActionInvoker>();
            invoker.Object = target;
            invoker.Method = "Press";
            invoker.ActivateTime = activateTime;
            PlayerLoop.RunFrame();
            return invoker;
        }

        [Fact]
        public void GazeButtonHoversThenPressesAndStaysDisabled()
        {
            Scene.New();
            var target = new GameObject("Target").AddComponent<Target>();
            var invoker = GazeButton(target, 0.7f);
            var image = invoker.GetComponent<Image>();
            var entered = DateTime.UtcNow;
            invoker.gameObject.SendMessage("OnMouseEnter");
            // The hover colour must come no sooner than 0.5 s after the gaze starts. At that point
            // the label is in HoverColor and there has been no press yet.
            Scene.RunUntil(() => image.color.Equals(invoker.buttonBackgroundHoverColor));
            Assert.True(DateTime.UtcNow - entered >= TimeSpan.FromSeconds(0.5));
            Assert.Equal(invoker.HoverColor, invoker.GetComponentInChildren<Text>().color);
            Assert.Equal(0, target.Presses);

            // With a 0.7 s activate time the press comes at least 0.7 s after the gaze began.
            // Afterwards the button stays disabled in the pressed colour, and 1.1 s more bring no
            // second press.
            Scene.RunUntil(() => target.Presses == 1);
            Assert.True(DateTime.UtcNow - entered >= TimeSpan.FromSeconds(0.7));
            Assert.False(invoker.GetComponent<Button>().interactable);
            Assert.Equal(invoker.buttonBackgroundPressedColor, image.color);
            Scene.RunFor(1.1);
            Assert.False(invoker.GetComponent<Button>().interactable);
            Assert.Equal(1, target.Presses);
        }

        [Fact]
        public void GazeButtonComesBackAfterTheSecondWhenNotDisabled()
        {
            Scene.New();
            var invoker = GazeButton(new GameObject("Target").AddComponent<Target>(), 0.1f);
            // With DisableAfterPressed off, Activate disables the button for at least a second.
            // After that it is interactive again and the label is back in DefaultColor.
            invoker.DisableAfterPressed = false;
            invoker.Activate();
            var pressed = DateTime.UtcNow;
            Assert.False(invoker.GetComponent<Button>().interactable);
            Scene.RunUntil(() => invoker.GetComponent<Button>().interactable);
            Assert.True(DateTime.UtcNow - pressed >= TimeSpan.FromSeconds(1));
            Assert.Equal(invoker.DefaultColor, invoker.GetComponentInChildren<Text>().color);
        }

        [Fact]
        public void GazeButtonInRepeatModePressesEveryActivateTimeWhileLooking()
        {
            Scene.New();
            var target = new GameObject("Target").AddComponent<Target>();
            var invoker = GazeButton(target, 0.3f);
            // In repeat mode the first press comes within 0.05 s of the gaze starting, and another
            // follows after the 0.3 s activate time while the gaze lasts. After OnMouseExit no
            // more presses come and the button stays interactive.
            invoker.ActivateAlwaysWhileLooking = true;
            invoker.gameObject.SendMessage("OnMouseEnter");
            Scene.RunFor(0.05);
            Assert.Equal(1, target.Presses);
            Scene.RunFor(0.4);
            Assert.Equal(2, target.Presses);

            invoker.gameObject.SendMessage("OnMouseExit");
            Scene.RunFor(0.4);
            Assert.Equal(2, target.Presses);
            Assert.True(invoker.GetComponent<Button>().interactable);
        }

        static CharacterSelectionScene Selection()
        {
            var scene = new GameObject("Selection").AddComponent<CharacterSelectionScene>();
            foreach (var hero in new[] { "archer", "sorceress" })
            {
                var button = new GameObject(hero + "Start");
                // Start buttons begin hidden, so the tests can see which hero's button a choice
                // reveals.
                button.SetActive(false);
                Scene.Set(scene, hero + "StartButton", button);
                Scene.Set(scene, hero + "Animator", new GameObject(hero).AddComponent<Animator>());
                // Clips named archer1, archer2, sorceress1 and sorceress2 make each voice line
                // countable in the printed output.
                Scene.Set(scene, hero + "Sound", Scene.Clip(hero + "1"));
                Scene.Set(scene, hero + "Sound2", Scene.Clip(hero + "2"));
            }
            return Scene.Set(scene, "audio", new GameObject("Voice").AddComponent<AudioSource>());
        }

        /// <summary>
        /// Only whole lines that match exactly are counted, so one clip's name inside another line
        /// does not count.
        /// </summary>
        static int Played(string clip) => Scene.Printed.Split('\n').Count(line => line == "sound: " + clip);

        [Fact]
        public void ChoosingACharacterPlaysItsAnimationAndVoiceAndShowsTheStartButton()
        {
            Scene.New();
            var scene = Selection();
            var sorceress = Scene.Get<Animator>(scene, "sorceressAnimator");
            var archer = Scene.Get<Animator>(scene, "archerAnimator");
            // Choosing the sorceress plays Selected on her animator and Idle on the archer's, and
            // shows her start button. Her first clip plays at once and the second later. Choosing
            // her again and waiting 0.2 s replays neither.
            scene.SorceressChosen();
            Assert.Equal(("Selected", "Idle"), (sorceress.playedState, archer.playedState));
            Assert.True(Scene.Get<GameObject>(scene, "sorceressStartButton").activeInHierarchy);
            Assert.Equal(1, Played("sorceress1"));
            Scene.RunUntil(() => Played("sorceress2") == 1);
            scene.SorceressChosen();
            Scene.RunFor(0.2);
            Assert.Equal((1, 1), (Played("sorceress1"), Played("sorceress2")));

            // Switching to the archer swaps the two animator states and plays the archer's two
            // clips in the same way.
            scene.ArcherChosen();
            Assert.Equal(("Idle", "Selected"), (sorceress.playedState, archer.playedState));
            Assert.True(Scene.Get<GameObject>(scene, "archerStartButton").activeInHierarchy);
            Scene.RunUntil(() => Played("archer2") == 1);
            Assert.Equal(1, Played("archer1"));
        }

        [Fact]
        public void StartGameSavesTheChoiceAndLoadsLevel1ThroughTheOverlay()
        {
            Scene.New();
            var scene = Selection();
            new GameObject("Overlay").AddComponent<Demo_LoadingOverlay>();
            scene.ArcherChosen();
            // The archer choice is saved in PlayerPrefs and Level1 is loaded through the overlay.
            // The selection object is a root object that is not kept on load, so the scene change
            // removes it.
            scene.StartGame();
            Assert.Equal((int)CharacterSelection.Archer, PlayerPrefs.GetInt(Constants.ChosenCharacterClass, 0));
            Assert.Equal(Constants.Level1SceneName, SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("Selection"));
        }

        [Fact]
        public void LanguageStartTakesTheMachineLanguageOnlyWhenATableShips()
        {
            Scene.New();
            try
            {
                // Both sv-SE and fr-FR are expected to read Information for InfoHeader.
                CultureInfo.CurrentUICulture = new CultureInfo("sv-SE");
                new GameObject("Language").AddComponent<LanguageManagerInitializer>();
                Assert.Equal("Information", LanguageManager.Instance.GetTextValue("InfoHeader"));
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                new GameObject("Language").AddComponent<LanguageManagerInitializer>();
                Assert.Equal("Information", LanguageManager.Instance.GetTextValue("InfoHeader"));
            }
            finally
            {
                // Restoring en-US and starting a new initializer in finally keeps the culture and
                // the language from leaking into later tests, even when an assertion fails.
                CultureInfo.CurrentUICulture = new CultureInfo("en-US");
                new GameObject("Language").AddComponent<LanguageManagerInitializer>();
            }
            Assert.Equal("Info", LanguageManager.Instance.GetTextValue("InfoHeader"));
        }
    }
}

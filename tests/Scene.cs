/*
 * Stands in for the Unity editor in tests. It loads a fresh scene, captures console output, writes
 * and reads private serialized fields by reflection, and advances the player loop in real time.
 * New must come first in each test, because it replaces Output and so the text that Printed
 * returns. Player and Notifications build object graphs by wiring fields through Set, and the read
 * helpers at the end inspect them through Get. All of this is static and shared, which is why test
 * parallelization is disabled for the assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Assets._Project.Scripts;
using Assets._Project.Scripts.Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Plays the engine's part for the tests: a fresh scene, serialized fields set as a scene file
    /// would, frames run, and what the engine's sound and analytics print.
    /// </summary>
    static class Scene
    {
        public static StringWriter Output;

        /// <summary>
        /// Redirects Console to a fresh writer, so Printed holds only what is printed after this
        /// call.
        /// </summary>
        public static void New()
        {
            SceneManager.LoadSceneAsync("Test", LoadSceneMode.Single);
            Output = new StringWriter();
            Console.SetOut(Output);
        }

        public static string Printed => Output.ToString();

        /// <summary>
        /// Returns the target so that calls can be nested, as Player does to set two fields in one
        /// expression.
        /// </summary>
        public static T Set<T>(T target, string field, object value)
        {
            Field(target, field).SetValue(target, value);
            return target;
        }

        public static T Get<T>(object target, string field)
        {
            return (T)Field(target, field).GetValue(target);
        }

        static FieldInfo Field(object target, string field)
        {
            // Walks from the runtime type up through its base types, because GetField with these
            // flags does not return private fields declared on a base class.
            for (var type = target.GetType(); ; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null)
                {
                    return info;
                }
            }
        }

        public static void RunFor(double seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                PlayerLoop.RunFrame();
                // The short sleep lets wall-clock time pass between frames instead of spinning
                // through them back to back.
                Thread.Sleep(5);
            }
        }

        public static void RunUntil(Func<bool> condition, double timeout = 3)
        {
            var end = DateTime.UtcNow.AddSeconds(timeout);
            while (!condition())
            {
                // The condition is checked before the deadline, so a condition that is already
                // true returns without running a frame; otherwise the test fails with "timed out"
                // once the timeout has passed.
                Assert.True(DateTime.UtcNow < end, "timed out");
                PlayerLoop.RunFrame();
                Thread.Sleep(5);
            }
        }

        public static AudioClip Clip(string name, float seconds = 0.1f)
        {
            // Mono at 1000 samples per second, so the sample count equals the length in
            // milliseconds: 0.3 seconds gives 300 samples.
            return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        }

        public static GameObject Prefab<T>(string name) where T : Component
        {
            var prefab = new GameObject(name);
            prefab.AddComponent<T>();
            return prefab;
        }

        /// <summary>The object named and tagged "Player", with its music.</summary>
        public static Player Player(float health = 100)
        {
            var music = new GameObject("Music").AddComponent<BackgroundMusic>();
            Set(music, "backgroundClip", Clip("background", 5));
            Set(music, "battleClip", Clip("battle", 5));
            var player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<Collider>();
            player.AddComponent<ExperienceManager>();
            player.AddComponent<Animator>();
            return Set(Set(player.AddComponent<Player>(), "health", health), "backgroundMusic", music);
        }

        public static NotificationManager Notifications()
        {
            var panel = new GameObject("Notification");
            // The panel starts inactive, so Showing reads false until something activates it.
            panel.SetActive(false);
            var notifications = new GameObject("Notifications").AddComponent<NotificationManager>();
            Set(notifications, "notification", panel);
            Set(notifications, "headerField", new GameObject("Header").AddComponent<Text>());
            return Set(notifications, "textField", new GameObject("Text").AddComponent<Text>());
        }

        public static string Header(NotificationManager notifications) => Get<Text>(notifications, "headerField").text;
        public static string Text(NotificationManager notifications) => Get<Text>(notifications, "textField").text;
        public static bool Showing(NotificationManager notifications) => Get<GameObject>(notifications, "notification").activeInHierarchy;
    }
}

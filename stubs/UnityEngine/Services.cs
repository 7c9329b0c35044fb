// Stand-in for the Unity engine's services: PlayerPrefs (in memory), Input, Time, scene loading,
// JsonUtility (handed on to System.Text.Json), the script attributes and the Analytics service
// (each call written to standard output).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory for the process, unlike Unity, which saves PlayerPrefs between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Input
    {
        internal static string[] buttonsDown = new string[0];

        public static bool GetButtonDown(string buttonName)
        {
            // An undefined button gives false here, unlike Unity, which throws for a button that
            // is not set up.
            return buttonsDown.Contains(buttonName);
        }
    }

    public static class Time
    {
        internal static DateTime levelLoaded = DateTime.UtcNow;

        public static int frameCount { get; internal set; }
        /// <summary>
        /// Wall-clock time at each read, unlike Unity, where the value stays fixed through a frame.
        /// </summary>
        public static float timeSinceLevelLoad => (float)(DateTime.UtcNow - levelLoaded).TotalSeconds;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions prettyOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? prettyOptions : options);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene activeScene;

        /// <summary>
        /// Loads at once: every root object not kept by DontDestroyOnLoad leaves the scene. Scene
        /// files are not read; the new scene is only a name.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            foreach (var root in GameObject.scene.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
            {
                root.Remove();
            }
            Time.levelLoaded = DateTime.UtcNow;
            activeScene = new Scene { name = sceneName };
            return new AsyncOperation { isDone = true };
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Console.WriteLine("analytics: event " + customEventName);
        }

        public static void SetUserId(string userId)
        {
            Console.WriteLine("analytics: user " + userId);
        }
    }
}

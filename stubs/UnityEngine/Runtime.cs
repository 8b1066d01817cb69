// Stand-in for Unity's runtime services (Time, Application, SceneManager, PlayerPrefs, Debug, Input,
// Screen, Resources, AudioListener, yield instructions, inspector attributes): in memory, for one run
// of the console host.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public const float frameTime = 1f / 60f;
        static float scale = 1f;
        internal static double now;

        public static float timeScale { get { return scale; } set { scale = value; } }
        /// <summary>
        /// Every frame counts as exactly 1/60 s times timeScale, while Unity measures each real
        /// frame. At timeScale 0.5 this always gives 1/120.
        /// </summary>
        public static float deltaTime { get { return frameTime * scale; } }
        public static float unscaledDeltaTime { get { return frameTime; } }
    }

    public static class Application
    {
        public static string productName = "Car Service Taxi";
        public static string bundleIdentifier = "com.game.carservice";

        public static int loadedLevel { get { return Player.SceneIndex; } }

        public static void LoadLevel(string name)
        {
            Player.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            Player.LoadScene(Player.SceneName(index));
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // In a built Unity player this quits; here it only logs and raises a flag for the
            // host.
            Player.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the URL; Unity opens it.
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        internal static SortedDictionary<string, object> store = new SortedDictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return store.TryGetValue(key, out v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { store[key] = value; }
        public static void SetFloat(string key, float value) { store[key] = value; }
        public static void SetString(string key, string value) { store[key] = value; }
        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void DeleteAll() { store.Clear(); }
        /// <summary>
        /// Nothing reaches disk, because the store lives in memory for one run, while Unity's Save
        /// writes prefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace?.Split('\n')[0].Trim());
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static Vector3 tilt;

        public static int touchCount { get { return touches.Count; } }
        public static Vector3 acceleration { get { return tilt; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 and writable, while Unity reports the real screen size through
        /// read-only properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing, while Unity unloads unreferenced assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Player.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Player.SceneName(Player.SceneIndex), buildIndex = Player.SceneIndex };
        }
    }
}

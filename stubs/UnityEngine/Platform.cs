// Stand-in for the Unity engine's platform services: time, keys, the on-screen keyboard, the
// screen, resources, the log, saved preferences and the application. The host sets what a phone
// would (keys pressed, text typed, screen size).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        Escape,
        F9,
        F10
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// The host presses a key; GetKeyDown sees it in the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default
    }

    public class TouchScreenKeyboard
    {
        public static bool hideInput;

        /// <summary>
        /// The keyboard opened last, for the host to type into.
        /// </summary>
        public static TouchScreenKeyboard opened { get; private set; }

        public string text;
        public bool done;
        public bool active;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
        {
            Console.WriteLine("(on-screen keyboard open)");
            opened = new TouchScreenKeyboard { text = text, active = true };
            return opened;
        }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1136;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/NAME.* beside the program; null when there is no such file.
        /// </summary>
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new T { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Kept in the JSON file that the setting PLAYERPREFS_FILE names, read at a start and written by
    /// Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "quizgame-playerprefs.json");
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host ends its loop.
        /// </summary>
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// OnApplicationQuit on every active behaviour, then the preferences are written, as the
        /// engine does when the application ends.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Engine.Behaviours(true))
            {
                Engine.Call(behaviour, "OnApplicationQuit", null);
            }
            PlayerPrefs.Save();
            quitRequested = true;
            Console.WriteLine("(application quit)");
        }
    }
}

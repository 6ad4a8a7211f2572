// Stand-in for Unity's runtime services (UnityEngine): time, input, random, log, resources,
// saved preferences and JSON. Art and sound are blank placeholders named by their path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        // Scaled seconds since the start, for Invoke.
        internal static float time;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.s_pressed == key;
        }
    }

    public static class Random
    {
        static System.Random s_random = new System.Random();

        // min included, max left out.
        public static int Range(int min, int max)
        {
            return s_random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        internal static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object o;
            s_assets.TryGetValue(path, out o);
            return o;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object o;
            // A missing path gives a new blank asset, named by the text after the last slash and
            // cached under the path, unlike Unity, which returns null; GameObject paths still give
            // null here.
            if (!s_assets.TryGetValue(path, out o) && typeof(T) != typeof(GameObject))
            {
                o = (Object)Activator.CreateInstance(typeof(T));
                o.name = path.Substring(path.LastIndexOf('/') + 1);
                Sprite sprite = o as Sprite;
                if (sprite != null)
                {
                    sprite.texture = new Texture2D { name = o.name };
                }
                s_assets[path] = o;
            }
            return o as T;
        }
    }

    // Kept as JSON in the file that PLAYERPREFS_FILE names, else in the user's local data folder.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_data;

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "playerprefs.json");
            }
        }

        static Dictionary<string, string> Data
        {
            get
            {
                if (s_data == null)
                {
                    s_data = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return s_data;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Data.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    // Public fields only, as Unity's.
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes and reads public properties, unlike Unity's JsonUtility,
        /// which handles serializable fields only.
        /// </summary>
        static JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), s_options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_options);
        }
    }
}

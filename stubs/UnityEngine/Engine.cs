// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, PlayerPrefs, JsonUtility, Resources, WWW, Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Host.time;
        public static float deltaTime => Host.frameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum SystemLanguage { English, Chinese, Japanese, ChineseSimplified, ChineseTraditional }

    public static class Application
    {
        // English unless the host sets another.
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string streamingAssetsPath => AppContext.BaseDirectory + "StreamingAssets";
        /// <summary>
        /// Only prints the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            // Nothing closes here: it prints and sets Host.quitRequested, where Unity would shut
            // the player down.
            Console.WriteLine("Quit");
            Host.quitRequested = true;
        }
    }

    // In memory.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
    }

    // Public fields, through System.Text.Json.
    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Public properties are read and written here too; Unity's JsonUtility handles fields
        /// only.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // GameObject: the prefab the host registered under path, else null. Other types: a blank placeholder named after the path.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
                return Host.prefabs.TryGetValue(path, out var p) ? (T)(Object)p : null;
            var key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out var o))
            {
                // Unity returns null for a path with no asset; here any path yields a new object.
                o = Activator.CreateInstance<T>();
                o.name = path.Substring(path.LastIndexOf('/') + 1);
                loaded[key] = o;
            }
            return (T)o;
        }
    }

    // Reads a file path (or file:// URL), or makes a real HTTP GET; done when made.
    public class WWW
    {
        static HttpClient http = new HttpClient();
        public string text = "";
        public string error;

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    var r = http.GetAsync(url).Result;
                    text = r.Content.ReadAsStringAsync().Result;
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                else text = File.ReadAllText(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public enum KeyCode { A, B, C, D, E, F }

    // What the host pressed or clicked for this frame.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
        /// <summary>
        /// Only button 0 can read down; Unity reports the other buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;
        public static bool anyKeyDown => Host.keys.Count > 0 || Host.mouseDown;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

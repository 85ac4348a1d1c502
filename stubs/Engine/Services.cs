// Stand-in for Unity's services: PlayerPrefs, Application, Time, Input, Screen, Debug, Resources, WWW, SceneManager, attributes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static string file = System.Environment.GetEnvironmentVariable("PREFS_FILE") ?? "game.prefs";
        internal static Dictionary<string, object> values;
        static CultureInfo inv = CultureInfo.InvariantCulture;

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = Unescape(p[1]), v = Unescape(p[2]);
                values[k] = p[0] == "int" ? int.Parse(v, inv) : p[0] == "float" ? (object)float.Parse(v, inv) : v;
            }
        }
        static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }
        /// <summary>
        /// Every set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, object v) { Values[key] = v; Save(); }
        static T Get<T>(string key, T def) => Values.TryGetValue(key, out var v) && v is T t ? t : def;

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values)
                lines.Add((kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Escape(kv.Key) + "\t"
                    + Escape(kv.Value is float f ? f.ToString("R", inv) : System.Convert.ToString(kv.Value, inv)));
            File.WriteAllLines(file, lines);
        }
        static string Escape(string s) => System.Uri.EscapeDataString(s);
        static string Unescape(string s) => System.Uri.UnescapeDataString(s);
    }

    public enum SystemLanguage { English, Portuguese, Spanish }
    public enum KeyCode { Escape }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                string l = System.Environment.GetEnvironmentVariable("LANG") ?? "";
                return l.StartsWith("es") ? SystemLanguage.Spanish : l.StartsWith("pt") ? SystemLanguage.Portuguese : SystemLanguage.English;
            }
        }
        public static bool isEditor => false;
        public static void Quit() { Debug.Log("quit"); Host.QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("open " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time => (float)Host.time;
        public static float deltaTime => Host.delta;
        public static float unscaledDeltaTime => Host.realDelta;
        public static float fixedDeltaTime => 0.02f;
        public static float timeSinceLevelLoad => (float)(Host.time - Host.levelStart);
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.Pointer;
        public static Vector3 acceleration => Host.Acceleration;
        /// <summary>
        /// Only button 0 is ever reported here, while Unity also tracks buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.down;
        public static bool GetMouseButtonUp(int button) => button == 0 && Host.up;
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 720 by 1280 whatever the display, while Unity reports the
        /// real size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write("log: " + message); }
        public static void LogError(object message) { Host.Write("log: error: " + message); }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.resources.TryGetValue(path, out var o) ? o : null;
    }

    public class WWW
    {
        static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient { Timeout = System.TimeSpan.FromSeconds(2) };
        public string text = "", error;
        public WWW(string url)
        {
            try
            {
                // The request blocks the constructor for up to two seconds, unlike Unity's WWW,
                // which downloads in the background and is polled through isDone.
                var r = http.GetAsync(url).GetAwaiter().GetResult();
                text = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (System.Exception e) { error = e.InnerException != null ? e.InnerException.Message : e.Message; }
        }
    }

    public class HeaderAttribute : System.Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : System.Attribute { }
    public class ExecuteInEditMode : System.Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Host.RequestLoad(name, -1); }
        public static void LoadScene(int index) { Host.RequestLoad(null, index); }
    }
}

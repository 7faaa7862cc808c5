// Stand-in for the Unity engine (the game's engine, not available here): Screen, Time, Input, Debug, PlayerPrefs, Resources, Application, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed numbers that the host may set, while Unity reports the real screen size.
        /// </summary>
        public static int width = 640, height = 960;
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return UnityPlayer.FrameTime; } }
    }

    public static class Input
    {
        internal static int phase; // 1: button 0 went down this frame
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Any button but 0 always gives false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && phase == 1; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void Break() { } // pauses the editor only; a player goes on
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and cleared by Reset, while Unity's PlayerPrefs are stored on disk
        /// across runs.
        /// </summary>
        static readonly Dictionary<string, object> _prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v = _prefs.GetValueOrDefault(key);
            return v is int ? (int)v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "") { return _prefs.GetValueOrDefault(key) as string ?? defaultValue; }
        public static void SetInt(string key, int value) { _prefs[key] = value; }
        public static void SetString(string key, string value) { _prefs[key] = value; }
        public static bool HasKey(string key) { return _prefs.ContainsKey(key); }
        public static void DeleteAll() { _prefs.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    // A TextAsset is the file Resources/<path>.xml or .txt beside the program; a GameObject is a prefab the host registered.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (UnityPlayer.prefabs.TryGetValue(path, out prefab)) return As(prefab, type);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in new[] { ".xml", ".txt" })
                {
                    var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
                }
            return null;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            return UnityPlayer.prefabs.Where(p => p.Key.Substring(0, Math.Max(0, p.Key.LastIndexOf('/'))) == path.TrimEnd('/'))
                .OrderBy(p => p.Value.name, StringComparer.Ordinal).Select(p => As(p.Value, type)).Where(o => o != null).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            GC.Collect();
            return new AsyncOperation { progress = 1 };
        }

        static Object As(GameObject prefab, Type type)
        {
            return typeof(Component).IsAssignableFrom(type) ? (Object)prefab.GetComponent(type) : type.IsInstanceOfType(prefab) ? prefab : null;
        }
    }

    public enum SystemLanguage { English }

    public static class Application
    {
        static readonly string _root = Path.Combine(Path.GetTempPath(), "UnityPlayer");
        static string _dataPath = Path.Combine(_root, "Data");
        static string _persistentDataPath = Directory.CreateDirectory(Path.Combine(_root, "Persistent")).FullName;
        static int _loadedLevel = -1;

        public static string dataPath { get { return _dataPath; } internal set { _dataPath = value; } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath { get { return _persistentDataPath; } internal set { _persistentDataPath = value; } }
        public static int loadedLevel { get { return _loadedLevel; } internal set { _loadedLevel = value; } }

        // From the machine's culture ("English (United States)" gives English); English when unknown.
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage l;
                return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out l) ? l : SystemLanguage.English;
            }
        }

        // Called during a frame, the level is loaded at the end of that frame.
        public static void LoadLevel(int index)
        {
            if (UnityPlayer.inFrame) UnityPlayer.pending = new AsyncOperation { level = index };
            else UnityPlayer.Load(index);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { level = index };
            UnityPlayer.loads.Add(op);
            return op;
        }

        /// <summary>
        /// Only OnApplicationQuit is sent here: the player is not stopped and frames can still be
        /// run, while a Unity player exits.
        /// </summary>
        public static void Quit()
        {
            foreach (var b in UnityPlayer.comps.OfType<MonoBehaviour>().ToList())
                if (b.Alive) UnityPlayer.Send(b, "OnApplicationQuit");
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int level, frames;
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    // file:// is read at once; http(s) in the background (here, without a network, it ends in an error).
    public class WWW
    {
        static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        volatile bool _done;

        public bool isDone { get { return _done; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

        public WWW(string url)
        {
            bytes = new byte[0];
            if (url.StartsWith("file://")) Fetch(() => File.ReadAllBytes(new Uri(url).LocalPath)); // a query (?t=...) is not part of the path
            else System.Threading.Tasks.Task.Run(() => Fetch(() => _http.GetByteArrayAsync(url).Result));
        }

        void Fetch(Func<byte[]> read)
        {
            try { bytes = read(); }
            catch (Exception e) { error = e.GetBaseException().Message; }
            _done = true;
        }
    }

    public class TouchScreenKeyboard { }

    public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }
}

// Stand-in for Unity's Time, Screen, Application, Debug, PlayerPrefs, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static double now, unscaledNow, fixedNow;
        internal static bool inFixedStep;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : Engine.FrameTime * timeScale;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float time => (float)now;
        public static double timeAsDouble => now;
        public static float unscaledTime => (float)unscaledNow;
        public static float fixedTime => (float)fixedNow;
        public static float timeSinceLevelLoad => (float)(now - levelLoaded);
        /// <summary>
        /// Unity reads a real clock here. This stub returns the sum of frame times, which moves
        /// only when EndFrame runs, so time spent working inside a frame is not counted.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static double realtimeSinceStartupAsDouble => unscaledNow;
        static double levelLoaded;

        internal static void BeginFrame() { }
        internal static void EndFrame()
        {
            now += Engine.FrameTime * (double)timeScale;
            unscaledNow += Engine.FrameTime;
            frameCount++;
        }
        internal static void LevelLoaded() => levelLoaded = now;
        internal static void Reset() { now = unscaledNow = fixedNow = levelLoaded = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// These are fixed portrait values that any code may overwrite. In Unity, width and height
        /// are read-only and follow the real display.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static string identifier = "com.example.virtualpet";
        public static string productName = "Virtual Pet";
        public static int targetFrameRate = -1;
        public static bool isPlaying => true;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string dataPath => AppContext.BaseDirectory;
        /// <summary>
        /// Unity picks a per-platform user-data folder instead of this environment variable or
        /// temp-folder fallback.
        /// </summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA") ?? Path.Combine(Path.GetTempPath(), "virtualpet-data");
        /// <summary>Stand-in record of the store, share and web links the game opened.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool quitRequested;
        public static void OpenURL(string url) => OpenedURLs.Add(url);
        /// <summary>
        /// Unity ends the player here. This stub only sets quitRequested, so execution carries on.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static bool enabled = true;
        public static void Log(object message) { if (enabled) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (enabled) Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { if (enabled) Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { if (enabled) Console.WriteLine("Exception: " + e); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
    }

    /// <summary>Kept in memory and saved to one file: $PLAYERPREFS_PATH, else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length < 3) continue;
                        var key = Uri.UnescapeDataString(p[1]);
                        var text = Uri.UnescapeDataString(p[2]);
                        values[key] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                    }
                return values;
            }
        }

        internal static void Reload() => values = null;

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Each Set rewrites the whole file at once through Save. Unity keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        /// <summary>Stand-in view of every saved value, for the host's "prefs" command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => Values.OrderBy(kv => kv.Key, StringComparer.Ordinal);
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text => content;
        /// <summary>
        /// Unity gives the file's raw bytes. Here the text that Resources.Load read is re-encoded
        /// as UTF-8, so a byte-order mark or non-text data is not kept.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(content);
    }

    /// <summary>Prefabs the host registers by path; blank placeholders for art; TextAssets from the game's Resources folder.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static void Register(string path, Func<GameObject> build) { builders[path] = build; loaded.Remove((path, typeof(GameObject))); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (typeof(Component).IsAssignableFrom(type)) return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
            bool wantsPrefab = type == typeof(Object) || type == typeof(GameObject);
            var key = (path, wantsPrefab ? typeof(GameObject) : type);
            if (loaded.TryGetValue(key, out var cached) && cached != null) return cached;
            Object result = null;
            if (type == typeof(TextAsset) || type == typeof(Object) && !builders.ContainsKey(path))
            {
                var file = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*", SearchOption.AllDirectories)
                    .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(Folder, f), null).Replace('\\', '/') == path) : null;
                if (file != null) { result = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) }; key = (path, typeof(TextAsset)); }
                else if (type == typeof(TextAsset)) return null;
            }
            if (result == null && wantsPrefab)
            {
                using (Engine.AssetScope())
                    result = builders.TryGetValue(path, out var build) ? build() : new GameObject(Path.GetFileName(path));
            }
            if (result == null)
            {
                // Any other type is likewise created through its parameterless constructor, public
                // or not, so a missing asset here never comes back as null.
                result = (Object)Activator.CreateInstance(type, true);
                result.name = Path.GetFileName(path);
            }
            return loaded[key] = result;
        }

        public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>
        /// Unity unloads assets that nothing references any more. This stub unloads nothing and
        /// returns an operation already marked done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }
}

// Stand-in for UnityEngine's platform services: Time, Input, Screen, Camera, Application, PlayerPrefs, Resources, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 1/60 and read-only here, whereas Unity defaults to 0.02 and lets it be set.
        /// </summary>
        public static float fixedDeltaTime => 1f / 60f;
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Escape, Space, Return }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Input of one frame, set by the host: a touch also presses the mouse, as on a phone.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> mKeys = new HashSet<KeyCode>();
        static bool mDown, mHeld, mUp;
        static readonly List<Touch> mTouches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => mTouches.Count;
        public static Touch GetTouch(int index) => mTouches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mDown;
        public static bool GetMouseButton(int button) => button == 0 && mHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mUp;
        public static bool GetKeyDown(KeyCode key) => mKeys.Contains(key);

        /// <summary>The host's touch at a screen point for this frame.</summary>
        public static void SetTouch(Vector2 screen, TouchPhase phase)
        {
            mousePosition = screen;
            mTouches.Clear();
            mTouches.Add(new Touch { phase = phase, position = screen });
            mDown = phase == TouchPhase.Began;
            mUp = phase == TouchPhase.Ended;
            mHeld = phase != TouchPhase.Ended;
        }
        public static void SetKey(KeyCode key) => mKeys.Add(key);
        internal static void EndFrame()
        {
            mKeys.Clear();
            mDown = mUp = false;
            if (!mHeld) mTouches.Clear();
            else for (int i = 0; i < mTouches.Count; i++) mTouches[i] = new Touch { phase = TouchPhase.Stationary, position = mTouches[i].position };
        }
        internal static void Clear() { mTouches.Clear(); mKeys.Clear(); mDown = mHeld = mUp = false; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.AllObjects().Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float Unit => 2 * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(transform.position.x + (p.x - Screen.width / 2f) * Unit, transform.position.y + (p.y - Screen.height / 2f) * Unit, transform.position.z + p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3((p.x - transform.position.x) / Unit + Screen.width / 2f, (p.y - transform.position.y) / Unit + Screen.height / 2f, p.z - transform.position.z);
    }

    public enum SystemLanguage { Chinese, English, Japanese, Korean, Spanish, Thai, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        internal static bool mQuit;
        static string mPersistent;
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Always LinuxPlayer here, whereas Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
        /// <summary>Unity keeps it under $HOME on Linux; tests may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get => mPersistent ?? Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".config/unity3d/DefaultCompany/FoodTruck");
            // Unity's persistentDataPath has no setter. Here, setting it also drops the loaded
            // prefs so they are read again from the new folder.
            set { mPersistent = value; PlayerPrefs.Reload(); }
        }
        public static SystemLanguage systemLanguage
        {
            get
            {
                var lang = (Environment.GetEnvironmentVariable("LC_ALL") is string a && a != "" ? a : Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
                if (lang.StartsWith("zh_tw") || lang.StartsWith("zh_hk")) return SystemLanguage.ChineseTraditional;
                if (lang.StartsWith("zh_cn") || lang.StartsWith("zh_sg")) return SystemLanguage.ChineseSimplified;
                switch (lang.Length >= 2 ? lang.Substring(0, 2) : lang)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return SystemLanguage.Chinese;
                    case "es": return SystemLanguage.Spanish;
                    case "vi": return SystemLanguage.Vietnamese;
                    case "th": return SystemLanguage.Thai;
                    default: return SystemLanguage.English;
                }
            }
        }
        public static void Quit() => Engine.QuitRequested = true;
        public static bool isQuitting => mQuit;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> mPrefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => mPrefs ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        internal static void Reload() => mPrefs = null;
        /// <summary>
        /// Ints and strings share one table here, so GetInt reads a numeric string set by
        /// SetString, whereas Unity keeps the two kinds apart and returns the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetString(string key, string value) => Set(key, value);
        /// <summary>
        /// Every set rewrites the whole file at once, whereas Unity writes prefs on Save or at
        /// quit.
        /// </summary>
        static void Set(string key, string value) { Prefs[key] = value; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public class Font : Object { }

    /// <summary>Loads from the Resources folders copied beside the build: text files as TextAsset, fonts as Font.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            var ext = Path.GetExtension(file).ToLowerInvariant();
            // Any file other than .ttf or .otf comes back as a TextAsset of its text, whereas
            // Unity returns the asset's own type, such as a texture.
            return ext == ".ttf" || ext == ".otf" ? new Font { name = path } : new TextAsset(File.ReadAllText(file)) { name = path };
        }
    }

    /// <summary>Handed on to System.Text.Json, with public fields as Unity's JsonUtility reads them.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are serialized too and [SerializeField] private fields are not,
        /// whereas JsonUtility ignores properties and includes such fields.
        /// </summary>
        static readonly JsonSerializerOptions mOptions = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, mOptions);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), mOptions);
    }
}

// Stand-in for the engine's services (UnityEngine): time, input, screen, application, logging, resources,
// JSON, scenes; Social (the sign-in service) and the Android bridge only report what they are asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Follows the frame deltas the host adds up, where Unity reads the real time elapsed
        /// whatever the frames do.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    /// <summary>
    /// The host sets the mouse and keys before each frame; presses and releases are worked out per frame.
    /// </summary>
    public static class Input
    {
        private static bool _held, _wasHeld, _keyRequested;
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _keysNext = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Touch is always reported as unsupported, with no touches, whereas Unity reports the
        /// device's touches.
        /// </summary>
        public static bool touchSupported => false;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => touches[index];

        public static void SetMouseButton(int button, bool held) { _held = held; }
        public static void SetKeyDown(KeyCode key) { _keysNext.Add(key); }

        /// <summary>
        /// Only button 0 is tracked, so every other button reads false, while Unity reports each
        /// mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && _held;
        public static bool GetMouseButtonDown(int button) => button == 0 && _held && !_wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !_held && _wasHeld;
        public static bool GetKeyDown(KeyCode key) => _keysDown.Contains(key);

        internal static void BeginFrame()
        {
            _keysDown.Clear();
            _keysDown.UnionWith(_keysNext);
            _keysNext.Clear();
        }

        internal static void EndFrame() { _wasHeld = _held; }

        internal static void Reset()
        {
            _held = _wasHeld = false;
            _keysDown.Clear();
            _keysNext.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static float dpi { get; set; } = 320f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        /// <summary>
        /// The fullscreen flag is ignored here, unlike Unity, which applies it.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }

        internal static void Reset()
        {
            SetResolution(1080, 1920, true);
            dpi = 320f;
            orientation = ScreenOrientation.Portrait;
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-data");
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always true, whereas Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;

        /// <summary>
        /// Both methods only write to the log, where Unity opens the address in its default handler
        /// and closes the player.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class SystemInfo
    {
        public static string deviceModel => RuntimeInformation.OSArchitecture + " host";
        public static string deviceName => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    /// <summary>
    /// Log lines are kept until the host takes them for its screen.
    /// </summary>
    public static class Debug
    {
        private static readonly List<string> _lines = new List<string>();

        public static void Log(object message) { _lines.Add(message?.ToString()); }
        /// <summary>
        /// The context object is dropped, where Unity links the log entry to it.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Log("Exception: " + exception); }

        public static List<string> TakeLines()
        {
            var lines = _lines.ToList();
            _lines.Clear();
            return lines;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>
    /// Objects the host registered under a path, or text files under Resources/ beside the program.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            var go = asset as GameObject ?? (asset as Component)?.gameObject;
            if (go != null)
            {
                bool wasActive = go.activeInHierarchy;
                go.transform.SetParent(null, false);
                Engine.Roots.Remove(go);
                go._isAsset = true;
                Engine.ActiveChanged(go, wasActive);
            }
            _assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path)
        {
            if (_assets.TryGetValue(path, out var asset)) return asset;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(file);
            var match = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
            // Any matching file comes back as a TextAsset whatever its extension, where Unity
            // would load an image, for instance, as a texture.
            return match == null ? null : new TextAsset(File.ReadAllText(match)) { name = Path.GetFileName(path) };
        }

        internal static void Reset() { _assets.Clear(); }
    }

    /// <summary>
    /// Reads and writes public and [SerializeField] fields, as the engine's serializer does.
    /// </summary>
    public static class JsonUtility
    {
        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                Cloner.SerializedFields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj, bool prettyPrint = false) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
    }

    namespace SocialPlatforms
    {
        public class LocalUser
        {
            public bool authenticated { get; internal set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: signed in");
                callback(true);
            }
        }
    }

    /// <summary>
    /// The sign-in service: a local player that is always signed in; reports go to the log.
    /// </summary>
    public static class Social
    {
        public static SocialPlatforms.LocalUser localUser { get; private set; } = new SocialPlatforms.LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: achievement " + achievementID + " " + progress + "%");
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: leaderboard " + board + " " + score);
            callback(true);
        }

        public static void ShowAchievementsUI() { Debug.Log("Social: achievements shown"); }
        public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboards shown"); }

        internal static void Reset() { localUser = new SocialPlatforms.LocalUser(); }
    }

    /// <summary>
    /// The Android bridge: keeps what an intent is given and reports a started activity.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string _className;
        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();
        private AndroidJavaObject _intent;

        public AndroidJavaObject(string className, params object[] args) { _className = className; }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity" && args[0] is AndroidJavaObject chooser && chooser._intent != null)
            {
                var extras = chooser._intent._extras;
                Debug.Log("Share: " + extras.GetValueOrDefault("android.intent.extra.SUBJECT") + " | " + extras.GetValueOrDefault("android.intent.extra.TEXT"));
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            // Any other method is not run and simply returns this object cast to T, where Unity
            // invokes the Java method.
            if (methodName == "putExtra") _extras[(string)args[0]] = args[1];
            return (T)(object)this;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
            // Builds a string from the field name instead of reading the Java static field:
            // EXTRA_TEXT gives android.intent.extra.TEXT, and ACTION_SEND gives
            // android.intent.action.SEND.
            var constant = fieldName.StartsWith("EXTRA_") ? "android.intent.extra." + fieldName.Substring(6) : "android.intent.action." + fieldName.Replace("ACTION_", "");
            return (T)(object)constant;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            // The method name is ignored, and any static call returns a new object that holds the
            // first argument as its intent.
            return (T)(object)new AndroidJavaObject(_className) { _intent = args[0] as AndroidJavaObject };
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation : YieldInstruction
    {
        internal int SceneIndex;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }

    /// <summary>
    /// Scenes are the host's builders, registered by build index.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> _builders = new Dictionary<int, Action>();
        private static readonly List<AsyncOperation> _pending = new List<AsyncOperation>();

        public static void Register(int buildIndex, Action build) { _builders[buildIndex] = build; }

        public static void LoadScene(int buildIndex)
        {
            // Loads at once within the call, whereas Unity finishes a LoadScene on the next frame.
            Engine.UnloadScene();
            _builders[buildIndex]();
        }

        public static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            var operation = new AsyncOperation { SceneIndex = buildIndex };
            _pending.Add(operation);
            return operation;
        }

        internal static bool HasReadyScene => _pending.Any(o => o.allowSceneActivation);

        internal static void ActivatePending()
        {
            var ready = _pending.FirstOrDefault(o => o.allowSceneActivation);
            if (ready == null) return;
            _pending.Remove(ready);
            LoadScene(ready.SceneIndex);
            ready.isDone = true;
        }

        internal static void Reset()
        {
            _builders.Clear();
            _pending.Clear();
        }
    }
}

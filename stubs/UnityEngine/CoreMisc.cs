// Stand-in for the Unity engine (UnityEngine): Debug, Application, PlayerPrefs, Input, Resources,
// TextAsset, JsonUtility, AndroidJavaObject/AndroidJavaClass and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        /// <summary>A development build: here, one built in the Debug configuration.</summary>
#if DEBUG
        public static bool isDebugBuild => true;
#else
        public static bool isDebugBuild => false;
#endif
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    /// <summary>A desktop player whose data is Host.DataPath.</summary>
    public static class Application
    {
        public static string dataPath => Host.DataPath;
        public static string streamingAssetsPath => Host.DataPath + "/StreamingAssets";
        /// <summary>The host may pick another device (the example's "call Application.platform Android").</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string identifier => "com.example.wordgame";
        public static bool isEditor => false;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Sets Host.QuitRequested; the host ends the run.</summary>
        public static void Quit() => Host.QuitRequested = true;

        /// <summary>No browser or store here: logs the URL.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    /// <summary>Kept in Host.PrefsFile (JSON: {"int":{..},"float":{..},"string":{..}}), written on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        internal static void Load(string file)
        {
            prefs = new Dictionary<string, object>();
            if (file == null || !File.Exists(file)) return;
            var d = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(file));
            foreach (var kv in d["int"]) prefs[kv.Key] = kv.Value.GetInt32();
            foreach (var kv in d["float"]) prefs[kv.Key] = kv.Value.GetSingle();
            foreach (var kv in d["string"]) prefs[kv.Key] = kv.Value.GetString();
        }

        public static void Save()
        {
            if (Host.PrefsFile == null) return;
            var d = new Dictionary<string, Dictionary<string, object>> { ["int"] = new(), ["float"] = new(), ["string"] = new() };
            foreach (var kv in prefs) d[kv.Value is int ? "int" : kv.Value is float ? "float" : "string"][kv.Key] = kv.Value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Host.PrefsFile)));
            File.WriteAllText(Host.PrefsFile, JsonSerializer.Serialize(d, JsonUtility.Options));
        }

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    /// <summary>The host presses keys and lifts buttons for the next frame (not Unity's setters).</summary>
    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        static HashSet<int> ups = new HashSet<int>(), nextUps = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonUp(int button) => ups.Contains(button);

        public static void PressKey(KeyCode key) => nextKeys.Add(key);
        public static void SetMouseButtonUp(int button) => nextUps.Add(button);
        public static void SetMousePosition(Vector3 position) => mousePosition = position;

        internal static void BeginFrame()
        {
            (keys, nextKeys) = (nextKeys, keys);
            (ups, nextUps) = (nextUps, ups);
        }

        internal static void EndFrame()
        {
            keys.Clear();
            ups.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            nextKeys.Clear();
            nextUps.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }

    public static class Resources
    {
        /// <summary>A prefab registered by the host, else DataPath/Resources/path .txt/.json/.bytes as a TextAsset.</summary>
        public static Object Load(string path)
        {
            if (Host.prefabs.TryGetValue(path, out Object o)) return o;
            foreach (string ext in new[] { ".txt", ".json", ".bytes" })
                if (File.Exists(Host.DataPath + "/Resources/" + path + ext))
                    return new TextAsset(File.ReadAllText(Host.DataPath + "/Resources/" + path + ext)) { name = Path.GetFileName(path) };
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    /// <summary>ToJson writes public and [SerializeField] fields, enums as numbers.</summary>
    public static class JsonUtility
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string ToJson(object obj) => JsonSerializer.Serialize(Tree(obj), Options);

        static object Tree(object o)
        {
            if (o is null || o is string || o.GetType().IsPrimitive) return o;
            if (o is Enum) return Convert.ToInt64(o);
            if (o is IList l)
            {
                var list = new List<object>();
                foreach (object x in l) list.Add(Tree(x));
                return list;
            }
            var d = new Dictionary<string, object>();
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))) d[f.Name] = Tree(f.GetValue(o));
            return d;
        }
    }

    /// <summary>No Java VM on a desktop player: calls do nothing and return defaults.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

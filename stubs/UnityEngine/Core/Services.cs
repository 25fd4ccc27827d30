// Stand-in for the Unity engine: Time, PlayerPrefs, Resources, TextAsset, Application, Debug, Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        static float scaledDelta, scaledTime, fixedT;
        static bool inFixed;

        public static float deltaTime => inFixed ? fixedDeltaTime : scaledDelta;
        public static float time => inFixed ? fixedT : scaledTime;
        public static float fixedTime => fixedT;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This only advances by the frame steps the host passes to BeginFrame, unlike Unity, where
        /// it reads a real clock.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            scaledDelta = dt * timeScale;
            scaledTime += scaledDelta;
        }

        internal static void BeginFixed()
        {
            fixedT += fixedDeltaTime;
            inFixed = true;
        }

        internal static void EndFixed()
        {
            inFixed = false;
        }

        internal static void Reset()
        {
            scaledDelta = scaledTime = fixedT = unscaledDeltaTime = unscaledTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            inFixed = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static bool dirty;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var e in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
                        {
                            data[e.Key] = e.Value[0] == "i" ? int.Parse(e.Value[1]) : e.Value[0] == "f" ? float.Parse(e.Value[1], System.Globalization.CultureInfo.InvariantCulture) : (object)e.Value[1];
                        }
                    }
                }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        static void Set(string key, object value)
        {
            Data[key] = value;
            dirty = true;
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            dirty |= Data.Remove(key);
        }

        public static void DeleteAll()
        {
            Data.Clear();
            dirty = true;
        }

        public static void Save()
        {
            var file = new Dictionary<string, string[]>();
            foreach (var e in Data)
            {
                string kind = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                file[e.Key] = new[] { kind, e.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : e.Value.ToString() };
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
            dirty = false;
        }

        internal static void SaveIfDirty()
        {
            if (dirty)
            {
                Save();
            }
        }

        internal static void Clear()
        {
            data = new Dictionary<string, object>();
            dirty = false;
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        internal static void Reload()
        {
            data = null;
            dirty = false;
        }
    }

    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];

        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            data = Encoding.UTF8.GetBytes(text);
        }

        public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
        public byte[] bytes => data;

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        internal static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (registry.TryGetValue(path, out Object asset) && asset != null)
            {
                if (type.IsInstanceOfType(asset))
                {
                    return asset;
                }
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
                {
                    return go.GetComponent(type);
                }
            }
            if (loaded.TryGetValue((path, type), out Object cached) && cached != null)
            {
                return cached;
            }
            Object result = null;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir) ? Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
                if (file != null)
                {
                    result = new TextAsset { data = File.ReadAllBytes(file) };
                }
            }
            else if (!type.IsAbstract && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            {
                // A path with no registered asset still yields a new, cached instance of such a
                // type, while Unity returns null for a missing asset.
                result = (Object)Activator.CreateInstance(type, true);
            }
            if (result != null)
            {
                result.name = Path.GetFileName(path);
                loaded[(path, type)] = result;
            }
            return result;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class Application
    {
        internal static string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "StandIn", "Game");

        /// <summary>
        /// These are fixed values in this stub, whatever the machine, while Unity reports the real
        /// platform, version and system language.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static string persistentDataPath => dataFolder;
        public static string dataPath => AppContext.BaseDirectory;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string loadedLevelName => SceneManager.GetActiveScene().name;

        public static void OpenURL(string url)
        {
            // This stub only logs the link, while Unity opens it.
            Debug.Log("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            // This only logs and saves the preferences; the process keeps running, while Unity
            // ends the player.
            Debug.Log("Application.Quit");
            PlayerPrefs.SaveIfDirty();
        }
    }

    public static class Debug
    {
        static void Write(string prefix, object message)
        {
            string line = prefix + (message == null ? "Null" : message.ToString());
            Console.Out.WriteLine(line);
            StandIn.Log.Add(line);
        }

        public static void Log(object message) => Write("", message);
        /// <summary>
        /// The context object is ignored in this stub, while Unity uses it to point at that object
        /// in the Editor.
        /// </summary>
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("[warn] ", message);
        public static void LogWarning(object message, Object context) => Write("[warn] ", message);
        public static void LogError(object message) => Write("[error] ", message);
        public static void LogError(object message, Object context) => Write("[error] ", message);
        public static void LogException(Exception exception) => Write("[error] ", exception);
        public static void LogException(Exception exception, Object context) => Write("[error] ", exception);

    }

    public static class Screen
    {
        /// <summary>
        /// These and the dpi are fixed in this stub, while Unity reports the real screen.
        /// </summary>
        internal static int w = 1280, h = 720;

        public static int width => w;
        public static int height => h;
        public static float dpi => 160f;
    }
}

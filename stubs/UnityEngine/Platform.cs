// Stand-in for the Unity engine: time, input, camera, screen, application, player prefs, resources, debug and the
// scene manager, as far as the scripts use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;

        public static float time => (float)Engine.Time;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        private static bool _held;
        private static bool _down;
        private static bool _up;
        private static Vector3 _mousePosition;
        private static Touch[] _touches = new Touch[0];
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition => _mousePosition;
        public static Touch[] touches => _touches.ToArray();
        public static int touchCount => _touches.Length;

        /// <summary>
        /// Only button 0 is modelled; other buttons always give false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && _held;
        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;
        public static bool GetKeyDown(KeyCode key) => _keysDown.Contains(key);

        internal static void Set(Vector2 position, bool held)
        {
            _down |= held && !_held;
            _up |= !held && _held;
            _held = held;
            _mousePosition = position;
        }

        internal static void SetTouches(Touch[] touches)
        {
            _touches = touches;
            Set(touches.Length > 0 ? touches[0].position : (Vector2)_mousePosition, touches.Length > 0);
        }

        internal static void Press(KeyCode key) => _keysDown.Add(key);

        internal static void EndFrame()
        {
            _down = false;
            _up = false;
            _keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            _held = false;
            _touches = new Touch[0];
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// main is one fixed camera that sits on no game object.
        /// </summary>
        public static Camera main { get; } = new Camera();

        /// <summary>
        /// Both conversions return the point unchanged here; Unity projects it through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;

        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public enum SystemLanguage
    {
        English = 10,
        Japanese = 22,
        Korean = 23,
        Unknown = 42
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.DataPath);
                return Engine.DataPath;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only these three languages are recognised here and every other culture gives
                // Unknown, while Unity names many more.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url) => Engine.OpenedUrls.Add(url);

        public static void Quit() => Engine.Quit();
    }

    /// <summary>Kept in a file under persistentDataPath, written at every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> _values = new Dictionary<string, JsonElement>();

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            _values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
        }

        public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : defaultValue;

        public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        private static void Set(object key, object value)
        {
            _values[(string)key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(_values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    /// <summary>Reads the Resources folder copied beside the build.</summary>
    public static class Resources
    {
        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string directory = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Directory.GetFiles(directory, Path.GetFileName(path) + ".*").FirstOrDefault();
            // Only TextAsset loads here, and any other type gives null even when the file exists,
            // where Unity loads sprites, clips and other assets; a missing folder throws here,
            // where Unity gives null.
            if (file == null || typeof(T) != typeof(TextAsset))
            {
                return null;
            }
            return (T)(Object)new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
        }

        public static Object[] LoadAll(string path)
        {
            // Every file is read as an audio clip here; Unity returns each asset as its own type.
            return Directory.GetFiles(Path.Combine(Root, path)).OrderBy(f => f, StringComparer.Ordinal).Select(LoadClip).ToArray();
        }

        private static Object LoadClip(string file)
        {
            byte[] data = File.ReadAllBytes(file);
            int byteRate = BitConverter.ToInt32(data, 28);
            return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (data.Length - 44) / (float)byteRate };
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are dropped; Unity's attribute keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestSceneAsync(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string SceneName;

        internal AsyncOperation(string sceneName)
        {
            SceneName = sceneName;
        }

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }
}

// Stand-in for the Unity engine: Time, Debug, PlayerPrefs, Resources, scenes, application, screen, input and camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static double scaled, unscaled;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float time { get { return (float)scaled; } }
        public static float realtimeSinceStartup { get { return (float)unscaled; } }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            unscaled += step;
            scaled += deltaTime;
        }

        internal static void Reset()
        {
            scaled = unscaled = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 0;
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger logger = new Logger();

        public static void Log(object message) { if (logger.logEnabled) EngineHost.Output("[log] " + message); }
        public static void LogWarning(object message) { if (logger.logEnabled) EngineHost.Output("[warning] " + message); }
        /// <summary>
        /// Errors and exceptions print here even with logger.logEnabled false, whereas Unity's
        /// logger drops them as well.
        /// </summary>
        public static void LogError(object message) { EngineHost.Output("[error] " + message); }
        static string lastException;

        // A fault that repeats every frame is printed once.
        public static void LogException(Exception e)
        {
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            string line = "[exception] " + e.GetType().Name + ": " + e.Message + " " + where;
            if (line != lastException) EngineHost.Output(line);
            lastException = line;
        }
        /// <summary>
        /// Draws nothing here, while Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    }

    // Kept in a file, so a second start sees what the first one saved.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        // The file the host or a test chose; the engine reads it at once.
        internal static void Open(string path)
        {
            file = path;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            // Every change rewrites the whole file here, while Unity writes preferences to disk on
            // Save or on quit.
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }
    public class AudioClip : Object { }

    public static class Resources
    {
        static Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // A registered prefab, a text file copied from src/Resources, or a blank placeholder for missing art.
        public static Object Load(string path, Type type)
        {
            Object prefab = EngineHost.LoadPrefab(path);
            if (prefab != null) return type.IsInstanceOfType(prefab) ? prefab : null;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset)) return null;
            // Where Unity returns null for a missing asset, this stub returns one cached blank
            // object per path, except for Object, GameObject and TextAsset requests.
            if (!placeholders.TryGetValue(path, out Object art) || !type.IsInstanceOfType(art))
            {
                art = type == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileName(path);
                placeholders[path] = art;
            }
            return art;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool runInBackground;
        public static int targetFrameRate;

        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        /// <summary>
        /// Only records the call, while Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.Record("device: open URL " + url); }
        public static void Quit() { EngineHost.Record("device: quit"); }
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
        {
            EngineHost.Record("device: advertising id requested");
            EngineHost.Post(() => callback("00000000-0000-0000-0000-000000000000", false, ""));
            return true;
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { EngineHost.Record("device: vibrate"); }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum KeyCode { Mouse0 = 323 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static int downFrame = -1, upFrame = -1;

        /// <summary>
        /// Only the left mouse button and KeyCode.Mouse0 are ever seen here; every other button or
        /// key reads false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && downFrame == EngineHost.Frame; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 && downFrame == EngineHost.Frame; }
        public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 && upFrame == EngineHost.Frame; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    // An orthographic camera: one screen pixel to a world unit, the screen centre on the camera's position.
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 1f;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
                // Falls back to any camera here, where Unity returns null if no enabled camera is
                // tagged MainCamera.
                return tagged != null ? tagged.GetComponent<Camera>() : FindObjectOfType<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene is loaded at the end of the frame.
        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
    }
}

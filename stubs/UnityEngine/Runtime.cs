// Stand-in for the Unity engine (UnityEngine): the log, Resources and its assets, audio, input,
// screen, application, camera and the other runtime classes that src/ calls. Values that a device
// gives (input, screen size, platform) are set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored and the sprite covers its whole texture; Unity cuts the
        /// sprite from the given rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
        public bool UnloadAudioData() => true;
    }

    /// <summary>Assets under a root folder (Resources/ beside the program), named by path without extension.</summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Host: a prefab that Load returns as a GameObject under this path.</summary>
        public static void RegisterPrefab(string path, GameObject prefab) => prefabs[path] = PlayerLoop.MakeAsset(prefab);

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (prefabs.TryGetValue(path, out var prefab)) return type.IsInstanceOfType(prefab) ? prefab : null;
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            foreach (var file in Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f))
            {
                var asset = LoadFile(file, type);
                if (asset != null) return asset;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f).Select(f => LoadFile(f, typeof(T)) as T).Where(a => a != null).ToArray();
        }

        public static void UnloadAsset(Object asset)
        {
            foreach (var key in loaded.Where(p => p.Value == (object)asset).Select(p => p.Key).ToList()) loaded.Remove(key);
        }

        /// <summary>
        /// This frees nothing, while Unity unloads assets that nothing refers to.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static Object LoadFile(string file, Type type)
        {
            string key = file + "|" + (type == typeof(Sprite) ? "sprite" : "");
            if (!loaded.TryGetValue(key, out var asset))
            {
                asset = Read(file, type == typeof(Sprite));
                if (asset == null) return null;
                asset.name = Path.GetFileNameWithoutExtension(file);
                loaded[key] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static Object Read(string file, bool asSprite)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".txt": case ".xml": case ".json": case ".bytes":
                    return new TextAsset(File.ReadAllText(file));
                case ".png":
                {
                    byte[] b = File.ReadAllBytes(file);
                    var tex = new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) { name = Path.GetFileNameWithoutExtension(file) };
                    return asSprite ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
                }
                case ".wav":
                    return new AudioClip { length = WavLength(File.ReadAllBytes(file)) };
                case ".y4m":
                    return Video.VideoClip.FromY4m(File.ReadAllBytes(file));
                default:
                    return null;
            }
        }

        static int BigEndian(byte[] b, int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];

        /// <summary>Seconds of sound: the data chunk's size over the format's bytes per second.</summary>
        static float WavLength(byte[] b)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= b.Length;)
            {
                string id = Encoding.ASCII.GetString(b, at, 4);
                int size = BitConverter.ToInt32(b, at + 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(b, at + 16);
                if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0;
                at += 8 + size + (size & 1);
            }
            return 0;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startedAt = -1;
        /// <summary>
        /// No sound is played; isPlaying only checks the engine clock against the clip's length
        /// since Play, where Unity tracks real playback.
        /// </summary>
        public void Play() => startedAt = clip != null ? Time.time : -1;
        public void Stop() => startedAt = -1;
        public bool isPlaying => startedAt >= 0 && clip != null && Time.time < startedAt + clip.length;
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Input of the frame, set by the host before it runs the frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static Vector3 lastMouse;
        static float mouseX;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetMouseButton(int button) => held[button];
        /// <summary>True in the first frame of a hold only.</summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        /// <summary>
        /// Mouse X is the raw pixel move since the last frame, while Unity scales it by the axis
        /// sensitivity; every other axis gives 0 here.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse X" ? mouseX : 0;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Host: presses or releases a mouse button for the next frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button]) down[button] = true;
            if (!pressed && held[button]) up[button] = true;
            held[button] = pressed;
        }
        /// <summary>Host: holds a key for the next frame; held in the frame before too, it stays down.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void BeginFrame() => mouseX = mousePosition.x - lastMouse.x;
        internal static void EndFrame()
        {
            lastMouse = mousePosition;
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            keys.Clear();
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

    public static class Screen
    {
        public static int width = 1366;
        public static int height = 768;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout = -2;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform =
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Assembly-CSharp");
        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is a lowercase hex SHA-1 of the machine name, not the hardware-based identifier
        /// Unity gives.
        /// </summary>
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer = "";
    }

    public static class Physics
    {
        public static bool queriesHitTriggers = true;
    }

    /// <summary>A screen-space camera: a screen point is the world point.</summary>
    public class Camera : Behaviour
    {
        static Camera mainCamera;
        /// <summary>
        /// A camera always exists here; in Unity, main is null when no enabled camera is tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => mainCamera ??= new Camera();
        public float nearClipPlane = 0.3f;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        Material own;
        public Material material => own ??= new Material();
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    /// <summary>Java classes exist only on Android; elsewhere making one fails, as in Unity.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) => throw new Exception("AndroidJavaObject is only supported on Android");
        public T Call<T>(string methodName, params object[] args) => throw new Exception("AndroidJavaObject is only supported on Android");
        public T GetStatic<T>(string fieldName) => throw new Exception("AndroidJavaObject is only supported on Android");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
        /// <summary>
        /// This does nothing; in Unity it brings all canvas layouts up to date.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    /// <summary>The alpha a UI element is drawn with; CrossFadeAlpha moves it over time on the engine clock.</summary>
    public class CanvasRenderer : Component
    {
        float from = 1, to = 1, startTime, duration;
        public void SetAlpha(float alpha) { from = to = alpha; duration = 0; }
        public float GetAlpha()
        {
            if (duration <= 0 || Time.time >= startTime + duration) return to;
            return from + (to - from) * (Time.time - startTime) / duration;
        }
        internal void FadeTo(float alpha, float seconds)
        {
            from = GetAlpha();
            to = alpha;
            startTime = Time.time;
            duration = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending, active;

        /// <summary>Host: the builder of a scene's objects.</summary>
        public static void Register(string name, Action builder) => builders[name] = builder;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Loads at the end of the frame, ending the current scene's objects first.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            PlayerLoop.Clear();
            active = name;
            PlayerLoop.Build(builders[name]);
        }
    }
}

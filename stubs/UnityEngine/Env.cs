// Stand-in for the Unity engine (no Unity code): time, input, screen, application, cursor, log and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's static services in plain C#: time moves only through Advance, key presses
    /// last one frame until EndFrame, and scene loads go to Engine, after which SceneManager raises
    /// its events.
    /// </summary>
    public static class Time
    {
        static float _delta;
        internal static bool inFixed;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : _delta;
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt; _delta = dt * timeScale;
            time += _delta; unscaledTime += dt; frameCount++;
        }
        internal static void Reset() { time = unscaledTime = _delta = unscaledDeltaTime = 0; timeScale = 1; frameCount = 0; inFixed = false; }
    }

    public enum KeyCode
    {
        None, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        /// <summary>視線 (マウス) の位置を置く (player が呼ぶ)</summary>
        public static void SetMouse(float x, float y) => mousePosition = new Vector3(x, y, 0);
        /// <summary>次のフレームで押され、その次のフレームで離される (player が呼ぶ)</summary>
        public static void PressKey(KeyCode k) => down.Add(k);
        /// <summary>キー名 ("escape", "b", "2", "up") を KeyCode にする</summary>
        public static KeyCode Parse(string name)
        {
            name = name.Trim().ToLowerInvariant();
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name == "up" || name == "down" || name == "left" || name == "right") name += "arrow";
            if (name == "enter") name = "return";
            foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) if (k.ToString().ToLowerInvariant() == name) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyDown(string name) => down.Contains(Parse(name));
        /// <summary>
        /// Unity keeps GetKey true on every frame a key is held; here it is the same one-frame
        /// check as GetKeyDown.
        /// </summary>
        public static bool GetKey(KeyCode k) => down.Contains(k);
        public static bool GetKey(string name) => down.Contains(Parse(name));
        /// <summary>
        /// EndFrame turns each press into a release on the next frame, whereas Unity reports a
        /// release only when the key is let go.
        /// </summary>
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetKeyUp(string name) => up.Contains(Parse(name));
        /// <summary>
        /// Only Fire1 is mapped here, and other names give false, whereas Unity throws
        /// ArgumentException for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string button) => button == "Fire1" && (down.Contains(KeyCode.Mouse0) || down.Contains(KeyCode.Space));
        internal static void EndFrame()
        {
            up.Clear(); up.UnionWith(down);
            down.Clear();
        }
        internal static void Reset() { down.Clear(); up.Clear(); mousePosition = Vector3.zero; }
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
    public static class Screen
    {
        static int _width = 1920, _height = 1080;
        public static int width { get => OnMainThread(_width, "get_width"); private set => _width = value; }
        public static int height { get => OnMainThread(_height, "get_height"); private set => _height = value; }
        // Unity の Screen は別のスレッドから読むと例外になる
        static int OnMainThread(int value, string name) =>
            Engine.MainThread == null || System.Threading.Thread.CurrentThread == Engine.MainThread ? value : throw new InvalidOperationException(name + " can only be called from the main thread.");
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        public static void SetResolution(int w, int h, FullScreenMode mode) => SetResolution(w, h, mode != FullScreenMode.Windowed);
        internal static int startWidth = 1920, startHeight = 1080;
        /// <summary>起動時の画面サイズ (player の -screen-width / -screen-height)</summary>
        public static void SetStartSize(int w, int h) { startWidth = width = w; startHeight = height = h; }
        internal static void Reset() { width = startWidth; height = startHeight; }
    }

    public static class Application
    {
        static string _dataPath;
        /// <summary>既定は実行ファイルのフォルダの Player_Data</summary>
        public static string dataPath
        {
            get => _dataPath ?? (_dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player_Data").Replace('\\', '/'));
            set { _dataPath = value.Replace('\\', '/'); }
        }
        public static string persistentDataPath => Path.Combine(Path.GetDirectoryName(dataPath.TrimEnd('/')), "PersistentData").Replace('\\', '/');
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying => true;
        public static void Quit() => Engine.Quit();
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public enum CursorMode { Auto, ForceSoftware }
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        /// <summary>最後に置かれたカーソル画像</summary>
        public static Texture2D texture { get; private set; }
        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) => texture = tex;
    }

    public static class Debug
    {
        // ログは標準出力へ
        static void Sink(string s) => Console.WriteLine(s);
        public static void Log(object message) => Sink(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogError(object message) => Sink("Error: " + message);
        public static void LogException(Exception ex) => Sink("Exception: " + ex);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int index) { this.name = name; buildIndex = index; }
        public bool IsValid() => buildIndex >= 0;
    }
    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event Events.UnityAction<Scene, Scene> activeSceneChanged;
        public static Scene GetActiveScene() => Engine.activeScene;
        public static void LoadScene(string name) => Engine.RequestScene(name);
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= Engine.BuildScenes.Length) { Debug.LogError("Scene with build index: " + index + " couldn't be loaded"); return; }
            Engine.RequestScene(Engine.BuildScenes[index]);
        }
        internal static void RaiseLoaded(Scene scene, Scene previous)
        {
            // The mode is always Single here; Unity passes the mode the scene was actually loaded
            // with.
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
            activeSceneChanged?.Invoke(previous, scene);
        }
        internal static void Reset() { sceneLoaded = null; activeSceneChanged = null; }
    }
}

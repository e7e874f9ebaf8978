// Stand-in for the Unity engine: time, input, screen, logging, quitting, saved preferences and scene
// loading. The host sets time and input through EngineHost; the scripts only read them.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)EngineHost.time;
    }

    public enum KeyCode
    {
        Backspace = 8,
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static bool mouseHeld;
        internal static Vector3 mousePos;
        static Vector3 lastMousePos;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Touch[] touchArray = new Touch[0];

        public static Vector3 mousePosition => mousePos;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? (mousePos.x - lastMousePos.x) * 0.1f : 0f;
        public static int touchCount => touchArray.Length;
        public static Touch[] touches => touchArray;

        /// <summary>Keys and touches last one frame; the mouse stays as the host left it.</summary>
        internal static void EndFrame()
        {
            keysDown.Clear();
            touchArray = new Touch[0];
            lastMousePos = mousePos;
        }

        internal static void Clear()
        {
            EndFrame();
            mouseHeld = false;
            mousePos = lastMousePos = Vector3.zero;
        }
    }

    /// <summary>A phone held upright.</summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message?.ToString());
        public static void LogError(object message) => EngineHost.Print("[error] " + message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Application
    {
        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    /// <summary>Ints and strings, read from a file in the working folder at start and written there on Save.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] cells = line.Split('\t', 3);
                if (cells.Length == 3) values[cells[1]] = cells[0] == "i" ? int.Parse(cells[2]) : cells[2];
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                lines.Add((pair.Value is int ? "i" : "s") + "\t" + pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys the current scene and builds the named one again from the host's builder.</summary>
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
    }
}

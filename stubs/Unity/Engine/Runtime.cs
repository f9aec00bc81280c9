// Stand-in for Unity's Input, Time, Application, Resources, PlayerPrefs, Screen, Cursor and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float clock, dt;

        public static float deltaTime { get { return dt; } }
        public static float time { get { return clock; } }

        internal static void Advance(float frame)
        {
            dt = frame;
            clock += dt;
        }

        internal static void ResetClock()
        {
            clock = 0f;
            dt = 0f;
        }
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> pressed = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>();
        static HashSet<string> before = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector3 mouse;

        // ---- feeding (used by the start and tests)

        /// Button down (and held) on the next frame, up the frame after.
        public static void Press(string button) { pressed.Add(button); }
        public static void Hold(string button, bool down) { if (down) held.Add(button); else held.Remove(button); }
        public static void SetAxis(string axis, float value) { axes[axis] = value; }
        public static void SetMousePosition(Vector3 p) { mouse = p; }
        /// Mouse button down one frame, up the next.
        public static void Click(int button) { Press(MouseKey(button)); }

        static string MouseKey(int b) { return "#mouse" + b; }

        internal static void BeginFrame()
        {
            before = now;
            now = new HashSet<string>(held);
            now.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame() { }

        internal static void ResetAll()
        {
            held.Clear();
            pressed.Clear();
            now = new HashSet<string>();
            before = new HashSet<string>();
            axes.Clear();
            mouse = Vector3.zero;
        }

        // ---- reading

        // As in Unity's default input settings, Fire1..3 are also mouse buttons 0..2.
        static bool Held(HashSet<string> set, string name)
        {
            return set.Contains(name) || (name.StartsWith("Fire") && name.Length == 5 && set.Contains("#mouse" + (name[4] - '1')));
        }

        public static bool GetButton(string name) { return Held(now, name); }
        public static bool GetButtonDown(string name) { return Held(now, name) && !Held(before, name); }
        public static bool GetButtonUp(string name) { return !Held(now, name) && Held(before, name); }

        /// <summary>
        /// An axis never set with SetAxis reads 0 in this stub, with no smoothing, unlike Unity,
        /// which smooths keyboard axes and throws for an axis name not defined in its input
        /// settings.
        /// </summary>
        public static float GetAxis(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0f;
        }

        public static bool GetKey(KeyCode key) { return GetButton("#key" + key); }
        public static bool GetKeyDown(KeyCode key) { return GetButtonDown("#key" + key); }
        public static bool GetKeyUp(KeyCode key) { return GetButtonUp("#key" + key); }
        public static bool GetKey(string key) { return GetButton("#key" + key); }
        public static bool GetKeyDown(string key) { return GetButtonDown("#key" + key); }
        public static bool GetKeyUp(string key) { return GetButtonUp("#key" + key); }

        public static bool GetMouseButton(int button) { return GetButton(MouseKey(button)); }
        public static bool GetMouseButtonUp(int button) { return GetButtonUp(MouseKey(button)); }

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Always 0 in this stub, unlike Unity, where touchCount gives the number of touches
        /// currently on the screen.
        /// </summary>
        public static int touchCount { get { return 0; } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        LeftShift, RightShift, LeftControl, RightControl, Mouse0, Mouse1, Mouse2
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor,
        IPhonePlayer, Android, LinuxPlayer, WebGLPlayer
    }

    public static class Application
    {
        /// <summary>
        /// Only hands the name to the stub engine's loader; unlike Unity, which loads the named
        /// scene, nothing here shows any scene being read.
        /// </summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static string persistentDataPath
        {
            get
            {
                string p = Engine.DataPath;
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Gives the executable's base directory in this stub, not the game's data folder that
        /// Unity returns.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory; } }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>
        /// Only logs the address in this stub, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public class TextAsset : Object
    {
        byte[] data;

        public TextAsset() { data = new byte[0]; }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text
        {
            get
            {
                // drop a UTF-8 byte order mark like Unity does
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) return Encoding.UTF8.GetString(data, 3, data.Length - 3);
                return Encoding.UTF8.GetString(data);
            }
        }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); }

        static string FindFile(string path)
        {
            string root = Engine.ResourcesPath;
            foreach (string ext in new[] { ".txt", ".bytes", ".json", ".xml", ".csv" })
            {
                string f = Path.Combine(root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// A path with no matching file still yields an object here: a placeholder GameObject,
        /// Material, Texture2D, component or AudioClip, depending on the type and path prefix.
        /// Unity returns null when no asset exists at the path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/');
            string key = path + "|" + (type == typeof(Object) || type == typeof(GameObject) ? "" : type.Name);
            Object o;
            if (cache.TryGetValue(key, out o) && Object.IsAlive(o) && type.IsInstanceOfType(o)) return o;
            o = Make(path, type);
            if (o != null) cache[key] = o;
            return o;
        }

        static Object Make(string path, Type type)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || typeof(TextAsset).IsAssignableFrom(type))
            {
                string f = FindFile(path);
                if (f != null) return new TextAsset(File.ReadAllBytes(f)) { name = last };
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(Material) || (type == typeof(Object) && path.StartsWith("Materials/")))
                return new Material((Shader)null) { name = last };
            if (type == typeof(Texture2D) || type == typeof(Texture) || (type == typeof(Object) && path.StartsWith("Textures/")))
                return new Texture2D(2, 2) { name = last };
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                GameObject g = new GameObject(last, true);
                g.IsPlaceholder = true;
                if (Engine.PrefabBuilder != null) Engine.PrefabBuilder(path, g);
                return g;
            }
            if (typeof(Component).IsAssignableFrom(type) && GameObject.CanAutoAdd(type))
            {
                GameObject g = new GameObject(last, true);
                g.IsPlaceholder = true;
                return g.GetComponent(type);
            }
            if (type == typeof(AudioClip)) return new AudioClip { name = last };
            return null;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always reports a finished operation in this stub, since it does no asynchronous work.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static bool dirty;

        const string FileName = "playerprefs.txt";

        static Dictionary<string, string> Data
        {
            get
            {
                string dir = Engine.DataPath;
                if (values == null || loadedFrom != dir)
                {
                    FlushIfDirty();
                    values = new Dictionary<string, string>();
                    loadedFrom = dir;
                    string f = Path.Combine(dir, FileName);
                    if (File.Exists(f))
                    {
                        foreach (string line in File.ReadAllLines(f, Encoding.UTF8))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab < 0) continue;
                            values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                    }
                }
                return values;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        internal static void FlushIfDirty()
        {
            if (dirty) Save();
        }

        internal static void Invalidate()
        {
            FlushIfDirty();
            values = null;
            loadedFrom = null;
        }

        public static void Save()
        {
            if (values == null || loadedFrom == null)
            {
                dirty = false;
                return;
            }
            Directory.CreateDirectory(loadedFrom);
            StringBuilder sb = new StringBuilder();
            foreach (var kv in values) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            string f = Path.Combine(loadedFrom, FileName);
            File.WriteAllText(f + ".tmp", sb.ToString(), new UTF8Encoding(false));
            File.Move(f + ".tmp", f, true);
            dirty = false;
        }

        /// <summary>
        /// Outside a frame each change is written to disk at once in this stub. Unity keeps changes
        /// in memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, string v)
        {
            Data[key] = v;
            dirty = true;
            if (!Engine.InFrame) Save();
        }

        static PlayerPrefs()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { FlushIfDirty(); } catch (Exception) { } };
        }

        // values are kept with a type prefix: i:, f:, s:
        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + (value ?? "")); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int r;
            if (Data.TryGetValue(key, out v) && v.StartsWith("i:") && int.TryParse(v.Substring(2), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out r)) return r;
            return defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            float r;
            if (Data.TryGetValue(key, out v) && v.StartsWith("f:") && float.TryParse(v.Substring(2), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r)) return r;
            return defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            if (Data.TryGetValue(key, out v) && v.StartsWith("s:")) return v.Substring(2);
            return defaultValue;
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Data.Remove(key))
            {
                dirty = true;
                if (!Engine.InFrame) Save();
            }
        }

    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768 and settable in this stub, unlike Unity, where the screen size is
        /// read-only and follows the actual window.
        /// </summary>
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        [Obsolete] public static bool showCursor { get; set; } = true;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        /// <summary>
        /// Only records the texture, ignoring the hotspot and mode, unlike Unity, which changes the
        /// displayed cursor.
        /// </summary>
        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Engine.Report(e, "Debug.LogException"); }
        /// <summary>
        /// Both DrawLine overloads do nothing in this stub, unlike Unity, which draws the line in
        /// the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
}

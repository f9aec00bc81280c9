// Stand-in for MonoBehaviour, coroutines and the Unity player loop (Engine drives frames, scenes and destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object wait;
        internal float waitUntil;
        internal int lastFrame;
        internal Coroutine parent;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        // Like Unity: a fresh instance (field initializers run) gets the serialized fields of the original:
        // public or [SerializeField] fields; arrays and lists are copied, multi-dimensional arrays and
        // dictionaries are not serialized.
        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour m;
            try
            {
                m = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
            }
            catch (Exception)
            {
                m = (MonoBehaviour)MemberwiseClone();
                m.coroutines = new List<Coroutine>();
            }
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    Type ft = f.FieldType;
                    object v = f.GetValue(this);
                    if (ft.IsArray)
                    {
                        if (ft.GetArrayRank() != 1) continue;
                        if (v != null) v = ((Array)v).Clone();
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        if (v != null) v = Activator.CreateInstance(ft, v);
                    }
                    else if (ft.IsGenericType || typeof(Delegate).IsAssignableFrom(ft)) continue;
                    f.SetValue(m, v);
                }
            }
            m.gameObjectRef = owner;
            m.destroyed = false;
            m.enabledFlag = enabledFlag;
            m.awoken = false;
            m.started = false;
            return m;
        }

        public static void print(object message) { Debug.Log(message); }


        // ---- Invoke

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Engine.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        // ---- coroutines

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0);
            if (m == null && value == null) m = Engine.FindMethod(GetType(), methodName, 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + GetType().Name);
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
            IEnumerator routine;
            try
            {
                routine = m.Invoke(this, args) as IEnumerator;
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e.InnerException ?? e, GetType().Name + "." + methodName);
                return null;
            }
            if (routine == null) return null;
            return Engine.StartCoroutine(this, routine, methodName, null);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.methodName == methodName) Engine.FinishCoroutine(c, false);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.FinishCoroutine(routine, false); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.routine == routine) Engine.FinishCoroutine(c, false);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) Engine.FinishCoroutine(c, false);
        }
    }

    /// The player loop and world of the stand-in engine.
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        static readonly HashSet<string> printed = new HashSet<string>();
        static string pendingScene;
        static bool loading;
        static string dataPath, resourcesPath, serverBase;

        /// Builds the objects of a scene by name; false if the scene is unknown.
        public static Func<string, bool> SceneBuilder;
        /// Set by the start: gives a prefab loaded from Resources the components its asset would hold.
        public static Action<string, GameObject> PrefabBuilder;
        public static string CurrentScene { get; set; }
        public static float FrameTime = 1f / 30f;
        /// GameObject.Find of a missing name makes a blank placeholder.
        public static bool PlaceholderFind = true;
        /// The script whose method or coroutine runs now; a blank that Find makes for it belongs to its prefab.
        internal static MonoBehaviour Running;
        public static List<string> Errors = new List<string>();
        public static bool InFrame { get; private set; }
        public static int FrameCount { get; private set; }

        public static string DataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("DUNGEON_DATA");
                    dataPath = !string.IsNullOrEmpty(env) ? env : Path.Combine(AppContext.BaseDirectory, "SaveData");
                }
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static string ResourcesPath
        {
            get
            {
                if (resourcesPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("DUNGEON_RESOURCES");
                    resourcesPath = !string.IsNullOrEmpty(env) ? env : Path.Combine(AppContext.BaseDirectory, "Resources");
                }
                return resourcesPath;
            }
            set { resourcesPath = value; Resources.ClearCache(); }
        }

        public static string ServerBase
        {
            get
            {
                if (serverBase == null)
                {
                    string env = Environment.GetEnvironmentVariable("DUNGEON_SERVER");
                    serverBase = !string.IsNullOrEmpty(env) ? env : "http://127.0.0.1:8089";
                }
                return serverBase;
            }
            set { serverBase = value; }
        }

        /// All live scene objects, in creation order.
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(g => !g.destroyed).ToArray(); }
        }

        internal static List<GameObject> All { get { return objects; } }

        internal static void Register(GameObject g) { objects.Add(g); }

        // ---- scenes

        public static void LoadScene(string name)
        {
            if (loading)
            {
                pendingScene = name;
                return;
            }
            loading = true;
            try
            {
                pendingScene = null;
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
                destroyQueue.RemoveAll(d => !Object.IsAlive(d.Key));
                invokes.RemoveAll(i => i.target.destroyed);
                CurrentScene = name;
                bool ok = false;
                try
                {
                    ok = SceneBuilder != null && SceneBuilder(name);
                }
                catch (Exception e)
                {
                    Report(e, "building scene " + name);
                    ok = true;
                }
                if (!ok) Debug.LogWarning("Scene '" + name + "' couldn't be loaded (unknown scene).");
            }
            finally
            {
                loading = false;
            }
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        internal static void RequestLoad(string name)
        {
            if (InFrame || loading) pendingScene = name;
            else LoadScene(name);
        }

        /// Empty world, for tests.
        public static void Reset()
        {
            foreach (GameObject g in objects) MarkDestroyed(g);
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            pendingScene = null;
            loading = false;
            InFrame = false;
            CurrentScene = null;
            FrameCount = 0;
            Errors.Clear();
            printed.Clear();
            Time.ResetClock();
            Input.ResetAll();
            GUI.ResetAll();
            Resources.ClearCache();
            PlayerPrefs.Invalidate();
            Camera.ResetMain();
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
        }

        // ---- frames

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            InFrame = true;
            FrameCount++;
            try
            {
                Time.Advance(FrameTime);
                Input.BeginFrame();

                // This loop never calls FixedUpdate, unlike Unity, which runs FixedUpdate on a
                // fixed timestep before Update.
                MonoBehaviour[] list = behaviours.ToArray();
                foreach (MonoBehaviour mb in list)
                {
                    if (!Runs(mb) || mb.started) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
                foreach (MonoBehaviour mb in list)
                    if (Runs(mb) && mb.started) Call(mb, "Update");

                StepCoroutines();
                RunInvokes();

                foreach (MonoBehaviour mb in list)
                    if (Runs(mb) && mb.started) Call(mb, "LateUpdate");

                // Destroy is done before rendering, so an object destroyed this frame draws no OnGUI.
                RunDestroys();
                GUI.BeginPass();
                // OnGUI is called once per frame here, while Unity calls it several times per
                // frame, at least once for layout and once for repaint.
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (Runs(mb) && mb.started && HasMethod(mb.GetType(), "OnGUI")) Call(mb, "OnGUI");
                GUI.EndPass();

                RunDestroys();
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
                PlayerPrefs.FlushIfDirty();
            }
            finally
            {
                InFrame = false;
                Input.EndFrame();
            }
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledFlag && mb.gameObject != null && mb.gameObject.activeInHierarchy;
        }

        // ---- lifecycle

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (!mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabledFlag && !mb.destroyed) Call(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (active)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                    }
                    if (mb.enabledFlag && !mb.destroyed) Call(mb, "OnEnable");
                }
                else
                {
                    if (mb.enabledFlag && mb.awoken) Call(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (!child.destroyed && child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                Call(mb, "OnEnable");
            }
            else
            {
                Call(mb, "OnDisable");
            }
        }

        // ---- destroy

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            if (destroyQueue.Count == 0) return;
            float now = Time.time;
            List<KeyValuePair<Object, float>> due = destroyQueue.Where(d => d.Value <= now + 1e-5f).ToList();
            destroyQueue.RemoveAll(d => d.Value <= now + 1e-5f);
            foreach (var d in due)
                if (Object.IsAlive(d.Key)) DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                bool wasActive = go.activeInHierarchy;
                DestroyTree(go, wasActive);
                Transform p = go.transform.parentRef;
                if (p != null) p.children.Remove(go.transform);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the Transform component is not allowed.");
                    return;
                }
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
                if (c.gameObject != null) c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go, bool active)
        {
            foreach (Transform child in go.transform.children.ToArray())
                if (!child.destroyed) DestroyTree(child.gameObject, active && child.gameObject.activeSelf);
            foreach (Component c in go.components.ToArray())
                if (!(c is Transform)) DestroyComponent(c, active);
            go.destroyed = true;
            go.transform.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                if (active && mb.enabledFlag && mb.awoken) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.target == mb);
            }
            c.destroyed = true;
        }

        // ---- reflection calls

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.FullName + "." + name + "/" + paramCount;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == paramCount || (paramCount == 1 && ps.Length == 1))
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        static bool HasMethod(Type type, string name) { return FindMethod(type, name, 0) != null; }

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            Invoke(mb, m, new object[0], name);
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args, string name)
        {
            MonoBehaviour before = Running;
            Running = mb;
            try
            {
                object r = m.Invoke(mb, args);
                IEnumerator e = r as IEnumerator;
                if (e != null && !mb.destroyed) StartCoroutine(mb, e, name, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e, mb.GetType().Name + "." + name);
            }
            catch (Exception e)
            {
                Report(e, mb.GetType().Name + "." + name);
            }
            finally
            {
                Running = before;
            }
        }

        /// Calls a method by name (0 or 1 argument); false if there is no such method.
        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            object[] args = new object[0];
            MethodInfo m1 = FindMethod(mb.GetType(), name, 1);
            if (value != null && m1 != null)
            {
                m = m1;
                args = new object[] { value };
            }
            else if (m == null && m1 != null)
            {
                m = m1;
                ParameterInfo p = m1.GetParameters()[0];
                args = new object[] { value ?? (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null) };
            }
            if (m == null) return false;
            Invoke(mb, m, args, name);
            return true;
        }

        public static void Report(Exception e, string where)
        {
            string msg = "Exception in " + where + ": " + e.GetType().Name + ": " + e.Message;
            Errors.Add(msg + "\n" + e.StackTrace);
            // the same failure every frame is printed once
            if (!printed.Add(msg + e.StackTrace)) return;
            Console.Error.WriteLine(msg);
            Console.Error.WriteLine(e.StackTrace);
        }

        // ---- Invoke

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float repeat)
        {
            if (mb.gameObject == null) return;
            invokes.Add(new InvokeEntry { target = mb, method = name, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            invokes.RemoveAll(i => i.target == mb && (name == null || i.method == name));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return invokes.Any(i => i.target == mb && (name == null || i.method == name));
        }

        static void RunInvokes()
        {
            float now = Time.time;
            foreach (InvokeEntry e in invokes.OrderBy(i => i.due).ToArray())
            {
                if (e.due > now + 1e-5f || !invokes.Contains(e)) continue;
                if (e.repeat > 0f) e.due += e.repeat;
                else invokes.Remove(e);
                if (e.target.destroyed) continue;
                MethodInfo m = FindMethod(e.target.GetType(), e.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Invoke(e.target, m, new object[0], e.method);
            }
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name, Coroutine parent)
        {
            if (routine == null) return null;
            Coroutine co = new Coroutine { owner = mb, routine = routine, methodName = name, parent = parent };
            if (mb.gameObject != null && !mb.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                co.done = true;
                return co;
            }
            mb.coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void FinishCoroutine(Coroutine co, bool resumeParent)
        {
            if (co.done) return;
            co.done = true;
            co.owner.coroutines.Remove(co);
            if (resumeParent && co.parent != null && !co.parent.done && co.parent.wait == co)
                Advance(co.parent);
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = FrameCount;
            co.wait = null;
            bool more;
            MonoBehaviour before = Running;
            Running = co.owner;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, co.owner.GetType().Name + " coroutine " + (co.methodName ?? co.routine.GetType().Name));
                more = false;
            }
            finally
            {
                Running = before;
            }
            if (co.done) return;
            if (!more)
            {
                FinishCoroutine(co, true);
                return;
            }
            object y = co.routine.Current;
            co.wait = y;
            WaitForSeconds ws = y as WaitForSeconds;
            if (ws != null) co.waitUntil = Time.time + ws.seconds;
            IEnumerator nested = y as IEnumerator;
            if (nested != null) co.wait = StartCoroutine(co.owner, nested, null, co);
            Coroutine child = co.wait as Coroutine;
            if (child != null)
            {
                child.parent = co;
                if (child.done) co.wait = null;
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.wait;
            if (w is WaitForSeconds) return Time.time + 1e-5f >= co.waitUntil;
            Coroutine child = w as Coroutine;
            if (child != null) return child.done;
            WWW www = w as WWW;
            if (www != null)
            {
                www.WaitDone();
                return true;
            }
            // A WaitForEndOfFrame, a WaitForFixedUpdate or a yielded null resumes on the next
            // frame after Update. Unity instead resumes WaitForEndOfFrame at the end of the same
            // frame, after rendering.
            return true;
        }

        static void StepCoroutines()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || mb.coroutines.Count == 0) continue;
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    if (co.done || co.lastFrame == FrameCount) continue;
                    if (Ready(co)) Advance(co);
                }
            }
        }
    }
}

// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value ?? ""; } }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !IsAlive(a), bn = !IsAlive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o)
        {
            Object other = o as Object;
            if (ReferenceEquals(o, null) || (!ReferenceEquals(other, null) && other.destroyed)) return destroyed;
            return ReferenceEquals(this, o);
        }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }


        public static Object Instantiate(Object original) { return Clone(original, null, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, position, rotation, parent); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, null, null, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, position, rotation, parent); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, null, null, parent); }

        static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (comp != null) go = comp.gameObject;
            if (go == null)
            {
                Object o = (Object)original.MemberwiseClone();
                o.name = original.name + "(Clone)";
                return o;
            }
            GameObject copy = GameObject.CloneTree(go, parent, pos, rot);
            if (comp != null)
            {
                int idx = go.components.IndexOf(comp);
                return idx >= 0 && idx < copy.components.Count ? copy.components[idx] : null;
            }
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored, so any object, asset or not, goes to
        /// Engine.DestroyNow. Unity refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }


        /// <summary>
        /// This method and FindObjectsOfType look only at components of active objects. Asking
        /// either one for GameObject gives null or an empty array in this stub, although Unity
        /// finds GameObjects through these calls.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T) return (T)(Object)c;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> r = new List<T>();
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T) r.Add((T)(Object)c);
            }
            return r.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        internal bool prefabInstance;
        Transform trans;

        /// A blank stand-in (missing scene object or prefab): GetComponent adds missing engine components.
        public bool IsPlaceholder { get; set; }

        /// How many objects with the asked component a blank object's GetComponentsInChildren answers.
        public const int PlaceholderChildren = 9;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            trans = new Transform();
            trans.gameObjectRef = this;
            components.Add(trans);
            if (!asset) Engine.Register(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfFlag || destroyed) return false;
                Transform p = trans.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            bool after = activeInHierarchy;
            if (before != after && !isAsset) Engine.ActivationChanged(this, after);
        }

        public bool CompareTag(string t) { return tag == t; }

        // ---- components

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            if (IsPlaceholder && CanAutoAdd(type)) return AddComponent(AutoType(type));
            return null;
        }

        /// Like GetComponent, but never adds a component to a placeholder.
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponents<T>().FirstOrDefault();
            return component != null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        internal static bool CanAutoAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type) && type != typeof(Transform) && (!type.IsAbstract || type == typeof(Renderer) || type == typeof(Collider));
        }

        internal static Type AutoType(Type type)
        {
            if (type == typeof(Renderer)) return typeof(MeshRenderer);
            if (type == typeof(Collider)) return typeof(BoxCollider);
            return type;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T found = Search<T>(this, includeInactive, true).FirstOrDefault();
            if (found == null && IsPlaceholder && CanAutoAdd(typeof(T))) return GetComponent<T>();
            return found;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (IsPlaceholder && CanAutoAdd(typeof(T)))
            {
                // A blank object answers with itself and blank children, enough for the game's
                // prefabs, which index their child sprites up to [8].
                GetComponent<T>();
                for (int i = Search<T>(this, true, false).Count(); i < PlaceholderChildren; i++)
                {
                    GameObject g = new GameObject(name + "Child" + i, isAsset);
                    g.IsPlaceholder = true;
                    g.transform.SetParent(trans, false);
                    g.GetComponent<T>();
                }
            }
            T[] found = Search<T>(this, includeInactive, false).ToArray();
            if (found.Length == 0 && IsPlaceholder && CanAutoAdd(typeof(T))) return new T[] { GetComponent<T>() };
            return found;
        }

        static IEnumerable<T> Search<T>(GameObject go, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            foreach (Component c in go.components.ToArray())
                if (c is T && !c.destroyed) yield return (T)(object)c;
            foreach (Transform child in go.trans.children.ToArray())
                foreach (T t in Search<T>(child.gameObject, includeInactive, firstOnly))
                    yield return t;
        }

        public T GetComponentInParent<T>()
        {
            // Components on inactive ancestors count as found in this stub. Unity's
            // GetComponentInParent skips components on inactive objects by default.
            for (Transform t = trans; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponents<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return trans;
            // AutoType turns Renderer and Collider into MeshRenderer and BoxCollider, so adding
            // either one succeeds in this stub. Unity cannot add a bare Renderer or Collider.
            Component c = (Component)Activator.CreateInstance(AutoType(type), true);
            c.gameObjectRef = this;
            components.Add(c);
            if (!isAsset) Engine.ComponentAdded(c);
            return c;
        }

        // ---- messages

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (Engine.CallMessage(mb, methodName, value)) any = true;
            }
            // A missing receiver only logs a warning in this stub. Unity reports it as an error.
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogWarning("SendMessage " + methodName + " has no receiver on " + name);
        }


        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // Every level sends with DontRequireReceiver. The options value is passed down but
            // never checked, so no missing-receiver message appears, unlike Unity.
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in trans.children.ToArray()) child.gameObject.BroadcastMessage(methodName, value, options);
        }

        // ---- Unity-4 shortcuts
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        // ---- finding

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            GameObject found = null;
            List<GameObject> all = Engine.All;
            for (int i = 0; i < all.Count; i++)
            {
                GameObject go = all[i];
                if (go.destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.trans.parent != null) continue;
                if (parts.Length == 1) { found = go; break; }
                Transform t = go.trans.FindPath(parts, 1, false);
                if (t != null && t.gameObject.activeInHierarchy) { found = t.gameObject; break; }
            }
            // When Engine.PlaceholderFind is set and no object of that name exists at all, the
            // code below builds blank placeholder objects along the path. Unity would return null.
            if (found != null || !Engine.PlaceholderFind) return found;
            // an inactive object of that name is not found, as in Unity
            foreach (GameObject go in all)
            {
                if (go.destroyed || go.name != parts[0]) continue;
                if (parts.Length == 1 || go.trans.FindPath(parts, 1, true) != null) return null;
            }

            // Missing scene object: make a blank one (and its path)
            GameObject root = Engine.Objects.FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy && g.trans.parent == null);
            if (root == null)
            {
                root = new GameObject(parts[0]);
                root.IsPlaceholder = true;
                // made for a prefab's script, it is that prefab instance's object and goes with it
                Transform owner = Engine.Running != null && Engine.Running.gameObject != null ? Engine.Running.transform : null;
                while (owner != null && !owner.gameObject.prefabInstance) owner = owner.parent;
                if (owner != null) root.trans.SetParent(owner, false);
            }
            Transform cur = root.trans;
            for (int i = 1; i < parts.Length; i++)
            {
                Transform next = cur.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeSelf);
                if (next == null)
                {
                    GameObject g = new GameObject(parts[i]);
                    g.IsPlaceholder = true;
                    g.trans.SetParent(cur, false);
                    next = g.trans;
                }
                cur = next;
            }
            return cur.gameObject;
        }

        /// <summary>
        /// An undefined tag simply finds nothing in this stub. Unity throws for a tag that is not
        /// defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.All.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.All.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
        }


        // ---- copying (Instantiate)

        internal static GameObject CloneTree(GameObject src, Transform parent, Vector3? pos, Quaternion? rot)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> added = new List<Component>();
            GameObject copy = CopyNode(src, map, added);
            copy.name = src.name + "(Clone)";
            copy.prefabInstance = src.isAsset;
            if (parent != null) copy.trans.SetParent(parent, false);
            if (pos != null) copy.trans.position = pos.Value;
            if (rot != null) copy.trans.rotation = rot.Value;
            if (pos == null && parent == null)
            {
                copy.trans.localPosition = src.trans.position;
                copy.trans.localRotation = src.trans.rotation;
            }
            // remap references to objects inside the copied tree
            foreach (Component c in added)
            {
                // Only plain Object fields and one-dimensional Object arrays are remapped to the
                // copy. References held in lists or other collections still point into the source
                // tree, whereas Unity remaps them in serialized lists too.
                for (Type t = c.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Serialized arrays of objects are copied too, their in-tree items remapped.
                        if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1 && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && f.GetValue(c) is Array arr)
                        {
                            Array na = (Array)arr.Clone();
                            for (int i = 0; i < na.Length; i++)
                            {
                                object e = na.GetValue(i);
                                Object me;
                                if (e != null && map.TryGetValue((Object)e, out me)) na.SetValue(me, i);
                            }
                            f.SetValue(c, na);
                            continue;
                        }
                        if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                        object v = f.GetValue(c);
                        Object mapped;
                        if (v != null && map.TryGetValue((Object)v, out mapped)) f.SetValue(c, mapped);
                    }
                }
            }
            foreach (Component c in added) Engine.ComponentAdded(c);
            return copy;
        }

        static GameObject CopyNode(GameObject src, Dictionary<Object, Object> map, List<Component> added)
        {
            GameObject g = new GameObject(src.name);
            map[src] = g;
            g.tag = src.tag;
            g.layer = src.layer;
            g.IsPlaceholder = src.IsPlaceholder;
            g.activeSelfFlag = src.activeSelfFlag;
            g.trans.localPosition = src.trans.localPosition;
            g.trans.localRotation = src.trans.localRotation;
            g.trans.localScale = src.trans.localScale;
            map[src.trans] = g.trans;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = c.CloneFor(g);
                g.components.Add(cc);
                map[c] = cc;
                added.Add(cc);
            }
            foreach (Transform child in src.trans.children)
            {
                GameObject cg = CopyNode(child.gameObject, map, added);
                cg.trans.parentRef = g.trans;
                g.trans.children.Add(cg.trans);
            }
            return g;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef == null ? null : gameObjectRef.transform; } }

        public override string name
        {
            get { return gameObjectRef == null ? base.name : gameObjectRef.name; }
            set { if (gameObjectRef == null) base.name = value; else gameObjectRef.name = value; }
        }

        public string tag
        {
            get { return gameObjectRef == null ? "Untagged" : gameObjectRef.tag; }
            set { if (gameObjectRef != null) gameObjectRef.tag = value; }
        }

        public bool CompareTag(string t) { return tag == t; }

        /// <summary>
        /// MemberwiseClone copies every field, including private and non-serialized ones. List and
        /// other collection fields stay shared with the source. Unity's Instantiate copies only
        /// serialized fields and gives the clone its own lists.
        /// </summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObjectRef = owner;
            c.destroyed = false;
            return c;
        }

        GameObject Owner()
        {
            if (gameObjectRef == null) throw new NullReferenceException("The component " + GetType().Name + " has no GameObject.");
            return gameObjectRef;
        }

        public T GetComponent<T>() { return Owner().GetComponent<T>(); }
        public Component GetComponent(Type type) { return Owner().GetComponent(type); }
        /// Like GetComponent, but never adds a component to a placeholder.
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponents<T>().FirstOrDefault();
            return component != null;
        }

        public Component GetComponent(string type) { return Owner().GetComponent(type); }
        public T[] GetComponents<T>() { return Owner().GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return Owner().GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return Owner().GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return Owner().GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Owner().GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return Owner().GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { Owner().SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { Owner().SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Owner().SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { Owner().SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Owner().BroadcastMessage(methodName, value, options); }

        // Unity-4 shortcuts
        public Renderer renderer { get { return Owner().renderer; } }
        public Rigidbody rigidbody { get { return Owner().rigidbody; } }
        public Camera camera { get { return Owner().camera; } }
        public Collider collider { get { return Owner().collider; } }
        public Animation animation { get { return Owner().animation; } }
        public AudioSource audio { get { return Owner().audio; } }
        public Light light { get { return Owner().light; } }
        public ParticleSystem particleSystem { get { return Owner().particleSystem; } }
        public GUIText guiText { get { return Owner().guiText; } }
        public GUITexture guiTexture { get { return Owner().guiTexture; } }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour && gameObjectRef != null && gameObjectRef.activeInHierarchy && !gameObjectRef.isAsset)
                    Engine.EnabledChanged((MonoBehaviour)this, value);
            }
        }

    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal override Component CloneFor(GameObject owner) { throw new InvalidOperationException(); }

        public Transform parent
        {
            get { return IsAlive(parentRef) ? parentRef : null; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p != null && p.destroyed) p = null;
            if (p == parent) return;
            for (Transform a = p; a != null; a = a.parent)
                if (a == this) return;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool wasActive = gameObject != null && gameObject.activeInHierarchy;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool nowActive = gameObject != null && gameObject.activeInHierarchy;
            if (wasActive != nowActive && gameObject != null && !gameObject.isAsset) Engine.ActivationChanged(gameObject, nowActive);
        }

        static float Div(float a, float b) { return Math.Abs(b) < 1e-9f ? a : a / b; }

        public Vector3 lossyScale
        {
            get
            {
                Transform p = parent;
                return p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            Transform par = parent;
            return par == null ? v : par.TransformPoint(v);
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Transform par = parent;
            Vector3 v = par == null ? w : par.InverseTransformPoint(w);
            v = Quaternion.Inverse(localRotation) * (v - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }


        public Vector3 position
        {
            get { Transform p = parent; return p == null ? localPosition : p.TransformPoint(localPosition); }
            set { Transform p = parent; localPosition = p == null ? value : p.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { Transform p = parent; return p == null ? localRotation : p.rotation * localRotation; }
            set { Transform p = parent; localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = FromTo(Vector3.up, value) ; } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = FromTo(Vector3.right, value); } }
        /// <summary>
        /// The forward setter uses the shortest-arc FromTo rotation. Unity uses LookRotation with
        /// world up, so the roll about the new forward axis can differ from Unity's.
        /// </summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = FromTo(Vector3.forward, value); } }

        static Quaternion FromTo(Vector3 a, Vector3 b)
        {
            a = a.normalized; b = b.normalized;
            Vector3 c = Vector3.Cross(a, b);
            float d = Vector3.Dot(a, b);
            if (d < -0.999999f)
            {
                Vector3 axis = Vector3.Cross(Vector3.right, a);
                if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
                return Quaternion.AngleAxis(180f, axis);
            }
            return new Quaternion(c.x, c.y, c.z, 1f + d).Normalized();
        }

        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * t : t;
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

        public void LookAt(Transform target) { LookAt(target.position); }
        /// <summary>
        /// This turns with the shortest-arc FromTo rotation instead of Unity's LookRotation with
        /// world up as the up hint. The roll of the result can therefore differ from Unity's.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = worldPosition - position;
            if (f.sqrMagnitude < 1e-12f) return;
            rotation = FromTo(Vector3.forward, f);
        }



        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parent != null) t = t.parent;
                return t;
            }
        }





        public Transform Find(string n)
        {
            if (n == null) return null;
            string[] parts = n.Split('/');
            Transform t = FindPath(parts, 0, true);
            // When a placeholder finds nothing and Engine.PlaceholderFind is set, blank children
            // are built along the path. Unity's Transform.Find returns null in this case.
            if (t == null && gameObject != null && gameObject.IsPlaceholder && Engine.PlaceholderFind)
            {
                // blank child for a blank object
                Transform cur = this;
                foreach (string part in parts)
                {
                    Transform next = cur.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                    if (next == null)
                    {
                        GameObject g = new GameObject(part, cur.gameObject.isAsset);
                        g.IsPlaceholder = true;
                        g.transform.SetParent(cur, false);
                        next = g.transform;
                    }
                    cur = next;
                }
                t = cur;
            }
            return t;
        }

        [Obsolete] public Transform FindChild(string n) { return Find(n); }

        internal Transform FindPath(string[] parts, int start, bool includeInactive)
        {
            Transform cur = this;
            for (int i = start; i < parts.Length; i++)
            {
                if (parts[i] == "") continue;
                Transform next = null;
                foreach (Transform c in cur.children)
                {
                    if (c.destroyed || c.name != parts[i]) continue;
                    if (!includeInactive && !c.gameObject.activeSelf) continue;
                    next = c;
                    break;
                }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public IEnumerator GetEnumerator()
        {
            return children.Where(c => !c.destroyed).ToList().GetEnumerator();
        }
    }
}

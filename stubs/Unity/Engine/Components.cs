// Stand-in for Unity's built-in components and assets: Camera, rendering, physics, audio, animation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static Camera fallback;

        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = Color.black;
        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>
        /// Unlike Unity, where Camera.main gives only an enabled camera tagged MainCamera or else
        /// null, this stub falls back to the first enabled camera and then to a placeholder camera
        /// that it creates itself.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (GameObject g in Engine.Objects)
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (Component c in g.components)
                    {
                        Camera cam = c as Camera;
                        if (cam == null || cam.destroyed || !cam.enabled) continue;
                        if (g.tag == "MainCamera") return cam;
                        if (any == null) any = cam;
                    }
                }
                if (any != null) return any;
                if (!Object.IsAlive(fallback))
                {
                    GameObject g = new GameObject("Main Camera", true);
                    g.tag = "MainCamera";
                    g.IsPlaceholder = true;
                    g.transform.position = new Vector3(0, 0, -10);
                    fallback = g.AddComponent<Camera>();
                }
                return fallback;
            }
        }

        internal static void ResetMain() { fallback = null; }

        float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

        // With a tk2dCamera beside it, as tk2d maps: the lower left corner is the camera position,
        // nativeResolutionHeight units over the screen height, divided by ZoomFactor.
        float Tk2dScale
        {
            get
            {
                tk2dCamera tk;
                return TryGetComponent(out tk) ? tk.nativeResolutionHeight / Screen.height / tk.ZoomFactor : 0f;
            }
        }

        // orthographic mapping: the screen centre is the camera position, z is the distance in front
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = Tk2dScale;
            if (k > 0f)
            {
                return transform.position + new Vector3(p.x * k, p.y * k, p.z);
            }
            Vector3 local = new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            float k = Tk2dScale;
            if (k > 0f)
            {
                Vector3 d = w - transform.position;
                return new Vector3(d.x / k, d.y / k, d.z);
            }
            Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
        }


        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
        }
    }

    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Ray(Vector3 origin, Vector3 direction) : this() { this.origin = origin; dir = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// No physics scene: nothing is ever hit.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class SphereCollider : Collider
    {
    }

    public class MeshCollider : Collider { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// Every Raycast overload here reports no hit, unlike Unity, which tests the ray against
        /// the colliders in the scene.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return false; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            // Only Impulse and VelocityChange change the velocity here; Force and Acceleration do
            // nothing, while Unity applies them over the physics step.
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
        }

        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        /// No physics: a spin leaves the body at a random orientation (how a thrown die lands).
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            angularVelocity += torque;
            if (gameObject != null) transform.rotation = Random.rotation;
        }

        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new Color[Math.Max(0, width * height)];
        }

        public TextureFormat format { get; private set; }

        public void SetPixel(int x, int y, Color c)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            pixels[y * width + x] = c;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors == null) return;
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public bool Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
            return true;
        }
        /// <summary>
        /// Any non-empty data counts as loaded here; the width, height and pixels stay as they
        /// were, while Unity decodes the image and resizes the texture to it.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// An unknown name still gives a new shader here, unlike Unity, which returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
            color = source.color;
            name = source.name;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get; set; } = Color.white;

        public void SetFloat(string prop, float v) { }
    }

    public class Renderer : Component
    {
        Material mat;
        Material[] mats;

        public bool enabled { get; set; } = true;

        internal override Component CloneFor(GameObject owner)
        {
            Renderer r = (Renderer)base.CloneFor(owner);
            r.mat = mat == null ? null : new Material(mat);
            r.mats = null;
            return r;
        }

        /// The renderer's own material (Unity copies the shared one on first use; here they are one object).
        public Material material
        {
            get
            {
                if (mat == null) mat = new Material((Shader)null) { name = name };
                return mat;
            }
            set { mat = value; }
        }


        public Material[] materials
        {
            get { return mats ?? new Material[] { material }; }
            set
            {
                mats = value;
                if (value != null && value.Length > 0) mat = value[0];
            }
        }

    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Mesh : Object
    {
        public Color[] colors { get; set; } = new Color[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; set; }

        public void Play() { isPlaying = true; }
        public void Play(ulong delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool isPlaying { get { return playing != null; } }
        public string playing { get; private set; }
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string n]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(n, out s)) states[n] = s = new AnimationState { name = n };
                return s;
            }
        }

        /// Remembers the clip; nothing animates.
        public bool Play() { return true; }
        public bool Play(string n) { playing = n; return true; }
        public bool Play(string n, PlayMode mode) { return Play(n); }
        public bool Play(PlayMode mode) { return true; }
        public void CrossFade(string n) { playing = n; }
        public void CrossFade(string n, float fade) { playing = n; }
        public void Stop() { playing = null; }
        public void Stop(string n) { if (playing == n) playing = null; }
        public bool IsPlaying(string n) { return playing == n; }
        public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public void Play(string state) { }
        public void SetFloat(string n, float v) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float duration { get; set; } = 5f;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
    }

    public enum LightType { Spot, Directional, Point }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public LightType type { get; set; } = LightType.Point;
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public Material material { get; set; }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Font : Object { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}

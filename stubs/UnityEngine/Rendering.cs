// Stand-in for the Unity engine: plain rendering. Cameras, lights, renderers and materials hold
// their values; textures hold real pixels and read and write real PNG/JPG files; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum SpriteMeshType { FullRect, Tight }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }
    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
        public int anisoLevel;
    }

    public class Texture2D : Texture
    {
        internal Color[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int w, int h) : this(w, h, TextureFormat.RGBA32, false) { }
        public Texture2D(int w, int h, TextureFormat f, bool mipmap)
        {
            width = w; height = h; format = f;
            pixels = Enumerable.Repeat(new Color(1, 1, 1, 1), w * h).ToArray();
        }
        public Texture2D(int w, int h, TextureFormat f, bool mipmap, bool linear) : this(w, h, f, mipmap) { }
        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge, whatever wrapMode holds, unlike
        /// Unity, which repeats them when wrapMode is Repeat.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
        public void Apply() { }
        public void Apply(bool mip, bool readable = false) { }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
        public void Reinitialize(int w, int h) => Resize(w, h);

        /// <summary>Copies pixels from the active render texture (or the screen) into this texture.</summary>
        public void ReadPixels(Rect r, int dx, int dy, bool mip = true)
        {
            // With no active render texture every pixel is the fixed ScreenColor; source pixels
            // outside the render texture read as clear and destination pixels outside this texture
            // are dropped silently.
            RenderTexture src = RenderTexture.active;
            for (int y = 0; y < (int)r.height; y++)
                for (int x = 0; x < (int)r.width; x++)
                {
                    Color c = src != null ? src.Get((int)r.x + x, (int)r.y + y) : Camera.ScreenColor;
                    SetPixel(dx + x, dy + y, c);
                }
        }

        internal byte[] Rgba()
        {
            byte[] b = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 4;
                    b[i] = c.r; b[i + 1] = c.g; b[i + 2] = c.b; b[i + 3] = c.a;
                }
            return b;
        }
        public byte[] EncodeToPNG()
        {
            using MemoryStream m = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(Rgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, m);
            return m.ToArray();
        }
        public byte[] EncodeToJPG(int quality = 75)
        {
            using MemoryStream m = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WriteJpg(Rgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, m, quality);
            return m.ToArray();
        }
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = img.Width; height = img.Height; pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = (y * width + x) * 4;
                    pixels[(height - 1 - y) * width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
                }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        internal Color[] pixels;
        public int depth, antiAliasing = 1;
        public RenderTextureFormat format;
        public RenderTexture(int w, int h, int depth) : this(w, h, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int w, int h, int depth, RenderTextureFormat f) { width = w; height = h; this.depth = depth; format = f; pixels = new Color[w * h]; }
        internal Color Get(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear;
        internal void Fill(Color c) { for (int i = 0; i < pixels.Length; i++) pixels[i] = c; }
        public bool Create() => true;
        public void Release() { }
        public void DiscardContents() { }
        public bool IsCreated() => true;
        /// <summary>
        /// Each call makes a fresh texture and ReleaseTemporary keeps nothing, unlike Unity, which
        /// pools released temporaries for reuse.
        /// </summary>
        public static RenderTexture GetTemporary(int w, int h, int d = 0) => new RenderTexture(w, h, d);
        public static void ReleaseTemporary(RenderTexture t) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => Create(t, r, pivot, 100);
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float ppu, uint extrude = 0, SpriteMeshType m = SpriteMeshType.Tight) =>
            new Sprite { texture = t, rect = r, pivot = pivot, pixelsPerUnit = ppu, name = t?.name ?? "" };
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, where an unknown name gives null.
        /// </summary>
        public static Shader Find(string n) => new Shader { name = n };
        public static int PropertyToID(string n) => n.GetHashCode();
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Shader shader;
        public Texture mainTexture;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Material(Shader s) { shader = s; }
        /// <summary>
        /// Only the shader and _Color are copied, unlike Unity, which copies every property and
        /// keyword of the source material.
        /// </summary>
        public Material(Material m) { shader = m.shader; color = m.color; }
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => props.TryGetValue(n, out object v) ? (Color)v : Color.white;
        public void SetFloat(string n, float f) => props[n] = f;
        public float GetFloat(string n) => props.TryGetValue(n, out object v) ? (float)v : 0;
        public void SetTexture(string n, Texture t) => props[n] = t;
        /// <summary>
        /// True for any name here, unlike Unity, where the answer depends on the shader's
        /// properties.
        /// </summary>
        public bool HasProperty(string n) => true;
        public void EnableKeyword(string k) => keywords.Add(k);
        public void DisableKeyword(string k) => keywords.Remove(k);
        public bool IsKeywordEnabled(string k) => keywords.Contains(k);
    }

    public class Renderer : Component
    {
        bool enabledValue = true;
        public bool enabled { get => enabledValue; set => enabledValue = value; }
        Material mat;
        Material[] mats;
        public Material material { get => mat ??= new Material((Shader)null); set => mat = value; }
        /// <summary>
        /// material and sharedMaterial return the same object in this stub, unlike Unity, where
        /// reading material makes a per-renderer copy of the shared one.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => mats ??= new[] { material }; set => mats = value; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        /// <summary>
        /// Only enabled and active state count here, unlike Unity, where visibility means some
        /// camera drew the renderer.
        /// </summary>
        public bool isVisible => enabledValue && gameObject.activeInHierarchy;
        /// <summary>
        /// Bounds come from position and lossy scale, e.g. scale (2, -3, 1) gives size (2, 3, 1),
        /// unlike Unity, which uses the mesh's extent.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, BoxCollider.Abs(transform.lossyScale));
        public bool receiveShadows = true;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public Mesh sharedMesh;
        public void SetBlendShapeWeight(int i, float w) => weights[i] = w;
        public float GetBlendShapeWeight(int i) => weights.TryGetValue(i, out float w) ? w : 0;
    }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
    public class LineRenderer : Renderer { public int positionCount; public void SetPosition(int i, Vector3 p) { } }
    public class TrailRenderer : Renderer { public float time; }
    public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; public Bounds bounds; }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
    public class TextMesh : Component { public string text = ""; public Color color = Color.white; public float characterSize = 1; public int fontSize; }
    public class Skybox : Behaviour { public Material material; }
    public class ReflectionProbe : Behaviour { public float intensity = 1; public Texture customBakedTexture; public int RenderProbe() => 0; }
    public class Cloth : Component { public bool enabled = true; public Vector3 externalAcceleration, randomAcceleration; }
    public class LensFlare : Behaviour { public float brightness = 1; }

    public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color c, float t) { color = c; time = t; } }
    public struct GradientAlphaKey { public float alpha, time; public GradientAlphaKey(float a, float t) { alpha = a; time = t; } }
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
        public void SetKeys(GradientColorKey[] c, GradientAlphaKey[] a) { colorKeys = c; alphaKeys = a; }
        /// <summary>
        /// Alpha keys are ignored, so alpha comes from the color keys alone, unlike Unity, which
        /// blends the alpha keys in.
        /// </summary>
        public Color Evaluate(float t)
        {
            Color c = colorKeys[0].color;
            for (int i = 0; i < colorKeys.Length - 1; i++)
                if (t >= colorKeys[i].time && t <= colorKeys[i + 1].time)
                    c = Color.Lerp(colorKeys[i].color, colorKeys[i + 1].color, Mathf.InverseLerp(colorKeys[i].time, colorKeys[i + 1].time, t));
            if (t > colorKeys[colorKeys.Length - 1].time) c = colorKeys[colorKeys.Length - 1].color;
            return c;
        }
    }
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve(params Keyframe[] k) { keys = k; }
        /// <summary>
        /// Keys are joined by straight lines, unlike Unity, which uses tangents for smooth curves;
        /// keys (0,0) and (2,10) give 5 at t = 1.
        /// </summary>
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 0; i < keys.Length - 1; i++)
                if (t <= keys[i + 1].time) return Mathf.Lerp(keys[i].value, keys[i + 1].value, Mathf.InverseLerp(keys[i].time, keys[i + 1].time, t));
            return keys[keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
    }
    public struct Keyframe { public float time, value; public Keyframe(float t, float v) { time = t; value = v; } }

    public class Light : Behaviour
    {
        public float intensity = 1, range = 10, spotAngle = 30, shadowStrength = 1, bounceIntensity = 1;
        public Color color = Color.white;
        public LightType type = LightType.Point;
        public LightShadows shadows;
        public Flare flare;
    }
    public class Flare : Object { }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cams = new List<Camera>();
        internal static Color ScreenColor = new Color(0.5f, 0.5f, 0.5f, 1);
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth, aspect = 16f / 9;
        public bool orthographic;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public RenderTexture targetTexture;
        public int cullingMask = -1;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int pixelWidth => targetTexture?.width ?? Screen.width;
        public int pixelHeight => targetTexture?.height ?? Screen.height;
        internal static void ResetStatics() { cams.Clear(); }

        public static Camera main =>
            Engine.AllGameObjects().Where(g => g.InScene && g.activeInHierarchy && g.tag == "MainCamera")
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        /// <summary>
        /// Always the main camera here, unlike Unity, where current is the camera being rendered
        /// and null outside rendering.
        /// </summary>
        public static Camera current => main;
        public static Camera[] allCameras => FindObjectsOfType<Camera>();
        public static int allCamerasCount => allCameras.Length;

        /// <summary>"Renders" into the target texture: a plain fill with the background colour.</summary>
        public void Render() { targetTexture?.Fill(new Color(backgroundColor.r, backgroundColor.g, backgroundColor.b, 1)); }
        internal static void RenderAll()
        {
            foreach (Camera c in FindObjectsOfType<Camera>()) if (c.targetTexture != null) c.Render();
        }
        /// <summary>
        /// Perspective only: orthographic and the viewport rect are ignored, unlike Unity, which
        /// casts parallel rays for an orthographic camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float nx = p.x / pixelWidth * 2 - 1, ny = p.y / pixelHeight * 2 - 1;
            float th = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 d = new Vector3(nx * th * aspect, ny * th, 1);
            return new Ray(transform.position, transform.TransformDirection(d));
        }
        public Ray ViewportPointToRay(Vector3 p) => ScreenPointToRay(new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z));
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = transform.InverseTransformPoint(w);
            float th = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            if (Math.Abs(l.z) < 1e-5f) l.z = 1e-5f;
            return new Vector3((l.x / (l.z * th * aspect) + 1) / 2 * pixelWidth, (l.y / (l.z * th) + 1) / 2 * pixelHeight, l.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ScreenPointToRay(s).GetPoint(s.z);
        public Vector3 ViewportToWorldPoint(Vector3 v) => ViewportPointToRay(v).GetPoint(v.z);
    }

    public static class Graphics
    {
        public static void Blit(Texture src, RenderTexture dst)
        {
            RenderTexture target = dst ?? RenderTexture.active;
            if (target == null) return;
            for (int y = 0; y < target.height; y++)
                for (int x = 0; x < target.width; x++)
                {
                    Color c = src is Texture2D t ? t.GetPixel(x * t.width / target.width, y * t.height / target.height)
                        : src is RenderTexture r ? r.Get(x * r.width / target.width, y * r.height / target.height) : Color.clear;
                    target.pixels[y * target.width + x] = c;
                }
        }
        /// <summary>
        /// The material is ignored, so this copies pixels exactly as the plain overload does,
        /// unlike Unity, which runs the material's shader.
        /// </summary>
        public static void Blit(Texture src, RenderTexture dst, Material m) => Blit(src, dst);
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300;
        public static Color fogColor = Color.gray, ambientLight = Color.gray, ambientSkyColor = Color.gray;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float ambientIntensity = 1, reflectionIntensity = 1;
        public static Material skybox;
        public static Light sun;
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a real PNG of the screen (the stand-in's plain screen colour) at the path.</summary>
        public static void CaptureScreenshot(string path, int superSize = 1)
        {
            superSize = Math.Max(1, superSize); // 0 and 1 both give the screen's size, as in the engine
            // Size is an eighth of the screen times superSize, e.g. 1920x1080 at superSize 2 gives
            // 480x270, and the file is written at once, unlike Unity, which writes full size at
            // frame end.
            int w = Math.Max(1, Screen.width / 8 * superSize), h = Math.Max(1, Screen.height / 8 * superSize);
            Texture2D t = new Texture2D(w, h);
            for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = Camera.ScreenColor;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, t.EncodeToPNG());
        }
        /// <summary>
        /// Gives a white texture an eighth of the screen's size, ignoring superSize, unlike Unity,
        /// which captures the rendered screen.
        /// </summary>
        public static Texture2D CaptureScreenshotAsTexture(int superSize = 1) => new Texture2D(Screen.width / 8, Screen.height / 8);
    }

    public class TerrainData : Object { public Vector3 size = new Vector3(1000, 600, 1000); public float GetHeight(int x, int y) => 0; }

    public class ParticleSystem : Component
    {
        bool playing;
        float playStart;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public bool isEmitting => playing;
        public int particleCount => playing ? Math.Max(0, (int)(emission.rateOverTimeMultiplier * Math.Min(main.startLifetimeMultiplier, Time.time - playStart))) : 0;
        public float time => playing ? Time.time - playStart : 0;
        public void Play(bool withChildren = true)
        {
            playing = true; playStart = Time.time;
            if (withChildren) foreach (ParticleSystem c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Play(false);
        }
        public void Stop(bool withChildren = true)
        {
            playing = false;
            if (withChildren) foreach (ParticleSystem c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Stop(false);
        }
        public void Stop(bool withChildren, ParticleSystemStopBehavior b) => Stop(withChildren);
        /// <summary>
        /// Pause ignores children and a later Play restarts time from zero, unlike Unity, which
        /// resumes paused systems and reports them as paused, not stopped.
        /// </summary>
        public void Pause(bool withChildren = true) { playing = false; }
        public void Clear(bool withChildren = true) { }
        public void Emit(int count) { }
        /// <summary>
        /// False as soon as the system stops, unlike Unity, where it stays true while emitted
        /// particles remain.
        /// </summary>
        public bool IsAlive(bool withChildren = true) => playing;

        readonly MainModule mainModule = new MainModule();
        readonly EmissionModule emissionModule = new EmissionModule();
        readonly ForceOverLifetimeModule forceModule = new ForceOverLifetimeModule();
        readonly ShapeModule shapeModule = new ShapeModule();
        public MainModule main => mainModule;
        public EmissionModule emission => emissionModule;
        public ForceOverLifetimeModule forceOverLifetime => forceModule;
        public ShapeModule shape => shapeModule;

        // Plain particle collision: each particle emitted flies along the object's forward for
        // startSpeed x startLifetime; the first solid collider on that line gets it, and both sides
        // are sent OnParticleCollision with the other's GameObject.
        float toEmit;
        internal void Collide(float dt)
        {
            if (!playing || !emission.enabled) return;
            for (toEmit += emission.rateOverTimeMultiplier * dt; toEmit >= 1; toEmit--)
                if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, main.startSpeedMultiplier * main.startLifetimeMultiplier, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
                {
                    foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) Engine.CallMessage(mb, "OnParticleCollision", hit.collider.gameObject);
                    foreach (MonoBehaviour mb in hit.collider.GetComponents<MonoBehaviour>()) Engine.CallMessage(mb, "OnParticleCollision", gameObject);
                }
        }

        public class MainModule
        {
            public float duration = 5, startLifetimeMultiplier = 5, startSpeedMultiplier = 5, startSizeMultiplier = 1, simulationSpeed = 1, gravityModifierMultiplier;
            public bool loop = true, playOnAwake = true;
            public int maxParticles = 1000;
            public MinMaxCurve startLifetime { get => startLifetimeMultiplier; set => startLifetimeMultiplier = value.constant; }
            public MinMaxCurve startSpeed { get => startSpeedMultiplier; set => startSpeedMultiplier = value.constant; }
            public MinMaxCurve startSize { get => startSizeMultiplier; set => startSizeMultiplier = value.constant; }
            public MinMaxCurve gravityModifier { get => gravityModifierMultiplier; set => gravityModifierMultiplier = value.constant; }
            public MinMaxGradient startColor = new MinMaxGradient(Color.white);
        }
        public class EmissionModule
        {
            public bool enabled = true;
            public float rateOverTimeMultiplier = 10, rateOverDistanceMultiplier;
            public MinMaxCurve rateOverTime { get => rateOverTimeMultiplier; set => rateOverTimeMultiplier = value.constant; }
            public MinMaxCurve rateOverDistance { get => rateOverDistanceMultiplier; set => rateOverDistanceMultiplier = value.constant; }
        }
        public class ForceOverLifetimeModule
        {
            public bool enabled;
            public MinMaxCurve x, y, z;
            public float xMultiplier, yMultiplier, zMultiplier;
        }
        public class ShapeModule { public bool enabled = true; public float radius = 1, angle = 25; }
        public struct MinMaxCurve
        {
            public float constant, constantMin, constantMax;
            public MinMaxCurve(float c) { constant = constantMin = constantMax = c; }
            public MinMaxCurve(float a, float b) { constantMin = a; constantMax = b; constant = b; }
            public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
    }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public class ParticleSystemRenderer : Renderer { }
}

namespace UnityEngine
{
    public class Cubemap : Texture { }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D t, byte[] data, bool markNonReadable = false) => t.LoadImage(data, markNonReadable);
        public static byte[] EncodeToPNG(Texture2D t) => t.EncodeToPNG();
        public static byte[] EncodeToJPG(Texture2D t, int q = 75) => t.EncodeToJPG(q);
    }
}

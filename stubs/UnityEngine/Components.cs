// Plain stand-in of the Unity engine (components and assets with honest state, no rendering or physics engine), for running the scripts without Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

// An animation clip asset; length in seconds (0 means it never ends by itself).
public class AnimationClip : Object
{
    public AnimationClip() { }
    public AnimationClip(string name, float length = 0f) { this.name = name; this.length = length; }
    public float length { get; set; }
    public WrapMode wrapMode { get; set; }
}

// The playing state of one clip name in an Animation.
public class AnimationState
{
    public string name { get; internal set; }
    public AnimationClip clip { get; internal set; }
    public bool enabled { get; set; }
    public float speed { get; set; } = 1f;
    public float time { get; set; }
    public float weight { get; set; } = 1f;
    public int layer { get; set; }
    public WrapMode wrapMode { get; set; }
    public float length => clip?.length ?? 0f;
}

// Plays clips by name. No skinning: it keeps which states play, their time and speed, and a record of every clip asked for.
// A name without a clip gets a state on demand (with no length, so it plays until stopped); Play() needs the default clip set.
public class Animation : Behaviour
{
    public AnimationClip clip;
    public WrapMode wrapMode;
    [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
    [NonSerialized] readonly List<string> played = new List<string>();

    // Stand-in read-out: each clip name passed to Play/CrossFade/Blend, in order.
    public IReadOnlyList<string> Played => played;
    public AnimationState this[string name] => State(name);
    public bool isPlaying => states.Values.Any(s => s.enabled);
    public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;

    AnimationState State(string name)
    {
        if (!states.TryGetValue(name, out var s))
            states[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null, wrapMode = wrapMode };
        return s;
    }
    AnimationState Start(string name, bool stopOthers)
    {
        played.Add(name);
        var s = State(name);
        if (stopOthers) foreach (var o in states.Values) if (o != s && o.layer == s.layer) { o.enabled = false; o.time = 0; }
        if (!s.enabled) { s.time = 0; s.enabled = true; }
        return s;
    }
    public bool Play() => clip != null && Play(clip.name);
    public bool Play(string animation) { Start(animation, true); return true; }
    // Like Play: the other states of the layer stop at once (no blending is simulated).
    public void CrossFade(string animation) => Start(animation, true);
    public void CrossFade(string animation, float fadeLength) => Start(animation, true);
    public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) => Start(animation, false).weight = targetWeight;
    public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
    public void Stop(string name) { if (states.TryGetValue(name, out var s)) { s.enabled = false; s.time = 0; } }
    public void Rewind() { foreach (var s in states.Values) s.time = 0; }
    public void Rewind(string name) { if (states.TryGetValue(name, out var s)) s.time = 0; }

    internal void Advance(float dt)
    {
        foreach (var s in states.Values.Where(s => s.enabled))
        {
            s.time += dt * s.speed;
            var wm = s.wrapMode == WrapMode.Default ? (s.clip?.wrapMode ?? WrapMode.Default) : s.wrapMode;
            if (s.length > 0 && (wm == WrapMode.Default || wm == WrapMode.Once) && (s.time >= s.length || s.time < 0)) { s.enabled = false; s.time = 0; }
        }
    }
}

// A sound asset; length in seconds (0 means it never ends by itself).
public class AudioClip : Object
{
    public AudioClip() { }
    public AudioClip(string name, float length = 0f) { this.name = name; this.length = length; }
    public float length { get; set; }
}

// Plays nothing, but keeps what was asked: isPlaying (until Stop, or the clip's length when not looping), volume, pitch, a play count and the clip names played.
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1f, pitch = 1f;
    public bool loop, mute;
    [NonSerialized] bool playing;
    [NonSerialized] float time;
    [NonSerialized] readonly List<string> played = new List<string>();

    public bool isPlaying => playing;
    // Stand-in read-out: number of Play calls.
    [field: NonSerialized] public int PlayCount { get; private set; }
    // Stand-in read-out: the clip name of each Play and PlayOneShot, in order ("" without a clip).
    public IReadOnlyList<string> Played => played;
    public void Play() { PlayCount++; played.Add(clip?.name ?? ""); playing = true; time = 0; }
    // delay is in samples at 44.1 kHz, as in Unity; the stand-in starts at once.
    public void Play(ulong delay) => Play();
    public void PlayOneShot(AudioClip clip) => played.Add(clip?.name ?? "");
    public void Stop() { playing = false; time = 0; }
    internal void Advance(float dt)
    {
        if (!playing || clip == null || clip.length <= 0 || loop) return;
        time += dt * Math.Abs(pitch);
        if (time >= clip.length) { playing = false; time = 0; }
    }
}

public class Texture : Object
{
    public int width { get; set; }
    public int height { get; set; }
    public FilterMode filterMode { get; set; }
}
public class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
}
public class RenderTexture : Texture
{
    public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    public bool Create() => true;
    public void Release() { }
}
// No video is decoded: Play/Stop only set isPlaying.
public class MovieTexture : Texture
{
    public bool loop { get; set; }
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

// Holds colours, textures and texture offsets/scales by property name ("_Color", "_MainTex", ...).
public class Material : Object
{
    readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
    readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
    readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
    public Material() { }
    public Material(Material source)
    {
        name = source.name;
        colors = new Dictionary<string, Color>(source.colors); textures = new Dictionary<string, Texture>(source.textures);
        offsets = new Dictionary<string, Vector2>(source.offsets); scales = new Dictionary<string, Vector2>(source.scales);
    }
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
    public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
    public void SetColor(string propertyName, Color c) => colors[propertyName] = c;
    public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
    public void SetTexture(string propertyName, Texture t) => textures[propertyName] = t;
    public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
    public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
    public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var v) ? v : Vector2.zero;
    public void SetTextureScale(string propertyName, Vector2 scale) => scales[propertyName] = scale;
    public Vector2 GetTextureScale(string propertyName) => scales.TryGetValue(propertyName, out var v) ? v : Vector2.one;
    internal override Object CloneAsset() => new Material(this);
}

// Draws nothing. material gives this renderer its own copy of sharedMaterial on first use, as in Unity.
public class Renderer : Component
{
    public bool enabled { get; set; } = true;
    public Material sharedMaterial;
    [NonSerialized] bool ownMaterial;
    public Material material
    {
        get
        {
            if (!ownMaterial) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material(); ownMaterial = true; }
            return sharedMaterial;
        }
        set { sharedMaterial = value; ownMaterial = true; }
    }
}
public class MeshRenderer : Renderer { }
public class ParticleRenderer : Renderer { public float lengthScale = 2f; }
// Emits no particles; plain fields.
public class ParticleEmitter : Component
{
    public bool enabled { get; set; } = true;
    public bool emit = true;
    public float minEmission = 50, maxEmission = 50, minSize = 0.1f, maxSize = 0.1f, minEnergy = 3, maxEnergy = 3;
}
public class ParticleAnimator : Component { public float damping = 1f; }
public class TextMesh : Component { public string text = ""; }
public class GUITexture : Behaviour { public Texture texture; }
public class Skybox : Behaviour { public Material material; }
public class WindZone : Component { public float windMain = 1f, windTurbulence = 1f; }
public class TerrainData : Object { public float wavingGrassSpeed = 0.5f; }
public class Terrain : Behaviour { public TerrainData terrainData = new TerrainData(); }
public class Light : Behaviour
{
    public float intensity = 1f;
    public Color color = Color.white;
}

// Only state: nothing is drawn.
public static class RenderSettings
{
    public static bool fog;
    public static Color fogColor, ambientLight;
    public static float fogDensity;
    public static Material skybox;
    internal static void Reset() { fog = false; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); fogDensity = 0.01f; skybox = null; }
    static RenderSettings() => Reset();
}
public static class Graphics { public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { } }
public static class Gizmos { public static void DrawIcon(Vector3 center, string name) { } }

// A collider is an axis-aligned box in the stand-in: rotation is ignored, the transform's scale is applied.
public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger;
    // World box; a plain Collider is a unit box at the transform.
    internal virtual void Box(out Vector3 min, out Vector3 max) => Extent(Vector3.zero, new Vector3(1, 1, 1), out min, out max);
    protected void Extent(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
    {
        var c = transform.TransformPoint(center);
        var s = Vector3.Scale(transform.lossyScale, size);
        var h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
        min = c - h; max = c + h;
    }
}
public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = new Vector3(1, 1, 1);
    internal override void Box(out Vector3 min, out Vector3 max) => Extent(center, size, out min, out max);
}

// Move moves the transform, stopped by the faces of the solid (non-trigger) collider boxes of other objects; Below means it landed on one.
public class CharacterController : Collider
{
    public Vector3 center;
    public float height = 2f, radius = 0.5f;
    [NonSerialized] CollisionFlags flags;
    public CollisionFlags collisionFlags => flags;
    public bool isGrounded => (flags & CollisionFlags.Below) != 0;
    internal override void Box(out Vector3 min, out Vector3 max) => Extent(center, new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius), out min, out max);

    public CollisionFlags Move(Vector3 motion)
    {
        flags = CollisionFlags.None;
        var solids = Engine.Colliders().Where(c => !c.isTrigger && !c.transform.IsChildOf(transform) && !transform.IsChildOf(c.transform)).ToList();
        Box(out var mn, out var mx);
        var moved = Vector3.zero;
        foreach (int a in new[] { 1, 0, 2 })  // vertical first
        {
            float want = At(motion, a), delta = want;
            if (delta == 0) continue;
            foreach (var c in solids)
            {
                c.Box(out var cmn, out var cmx);
                bool facing = true;
                for (int b = 0; b < 3; b++) if (b != a && !(At(mn, b) < At(cmx, b) && At(mx, b) > At(cmn, b))) facing = false;
                if (!facing) continue;
                if (delta < 0 && At(mn, a) >= At(cmx, a) - 1e-4f && At(mn, a) + delta < At(cmx, a)) delta = Math.Min(0, At(cmx, a) - At(mn, a));
                else if (delta > 0 && At(mx, a) <= At(cmn, a) + 1e-4f && At(mx, a) + delta > At(cmn, a)) delta = Math.Max(0, At(cmn, a) - At(mx, a));
            }
            if (delta != want) flags |= a != 1 ? CollisionFlags.Sides : want < 0 ? CollisionFlags.Below : CollisionFlags.Above;
            var step = a == 0 ? new Vector3(delta, 0, 0) : a == 1 ? new Vector3(0, delta, 0) : new Vector3(0, 0, delta);
            moved += step; mn += step; mx += step;
        }
        transform.position += moved;
        return flags;
    }
    internal static float At(Vector3 v, int a) => a == 0 ? v.x : a == 1 ? v.y : v.z;
}

public struct Ray
{
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    public Vector3 origin { get; set; }
    public Vector3 direction { get; set; }
    public Vector3 GetPoint(float distance) => origin + direction * distance;
}
public struct RaycastHit
{
    public Collider collider { get; internal set; }
    public Vector3 point { get; internal set; }
    public float distance { get; internal set; }
    public Transform transform => collider?.transform;
}
public static class Physics
{
    // Nearest collider box (triggers included) hit by the ray.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default;
        float best = float.PositiveInfinity;
        foreach (var c in Engine.Colliders())
        {
            c.Box(out var mn, out var mx);
            float t0 = 0, t1 = float.PositiveInfinity;
            for (int a = 0; a < 3; a++)
            {
                float o = CharacterController.At(ray.origin, a), d = CharacterController.At(ray.direction, a);
                float lo = CharacterController.At(mn, a), hi = CharacterController.At(mx, a);
                if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) t0 = float.PositiveInfinity; continue; }
                float ta = (lo - o) / d, tb = (hi - o) / d;
                t0 = Math.Max(t0, Math.Min(ta, tb)); t1 = Math.Min(t1, Math.Max(ta, tb));
            }
            if (t0 <= t1 && t0 < best) { best = t0; hitInfo = new RaycastHit { collider = c, distance = t0, point = ray.GetPoint(t0) }; }
        }
        return best < float.PositiveInfinity;
    }
}

// Renders nothing. Camera.main is the first enabled camera on an active object tagged "MainCamera".
public class Camera : Behaviour
{
    public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
    public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
    public RenderTexture targetTexture;
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    // Perspective ray through a screen point (pixels, origin bottom-left), starting on the near plane.
    public Ray ScreenPointToRay(Vector3 p)
    {
        float th = (float)Math.Tan(fieldOfView * Math.PI / 360.0), aspect = (float)Screen.width / Screen.height;
        var local = new Vector3((2f * p.x / Screen.width - 1f) * th * aspect, (2f * p.y / Screen.height - 1f) * th, 1f);
        var dir = transform.TransformDirection(local);
        return new Ray(transform.position + dir * nearClipPlane, dir);
    }
}

// Plain stand-in of the Unity engine (object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform), for running the scripts without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditModeAttribute : Attribute { }
public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

// Base of every engine object. A destroyed object compares equal to null, as in Unity.
public class Object
{
    [NonSerialized] string _name;
    [NonSerialized] internal bool destroyed;

    public virtual string name { get => _name; set => _name = value; }

    internal virtual Object CloneAsset() => (Object)MemberwiseClone();
    public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
    public override int GetHashCode() => base.GetHashCode();
    static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    // Destroys the object at the end of the frame (or t seconds later, at the end of that frame).
    public static void Destroy(Object obj, float t = 0f) => Engine.ScheduleDestroy(obj, t);
    public static void DontDestroyOnLoad(Object target)
    {
        var go = target as GameObject ?? (target as Component)?.gameObject;
        if (go != null) go.transform.root.gameObject.keepOnLoad = true;
    }
    // First component of that type on an active object.
    public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    public static Object[] FindObjectsOfType(Type type) =>
        Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
    // Deep copy of a GameObject (children, components, all their fields; references into the copied hierarchy are remapped, others kept),
    // named "<name>(Clone)", Awake sent to its scripts. Given a component, returns the copy's matching component; given an asset, a copy of it.
    public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
}

// An object of the scene: name, tag, layer, active flag, a Transform and components.
public sealed class GameObject : Object
{
    [NonSerialized] internal readonly List<Component> components = new List<Component>();
    [NonSerialized] internal bool activeFlag = true, keepOnLoad;
    string _tag = "Untagged";
    /// <summary>
    /// Any integer is stored here; Unity accepts only layers 0 to 31 and reports an error for
    /// others.
    /// </summary>
    public int layer;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        this.name = name;
        var t = new Transform();
        t.go = this;
        components.Add(t);
        transform = t;
        Engine.Register(this);
    }

    public Transform transform { get; }
    public GameObject gameObject => this;
    /// <summary>
    /// Any string is stored as the tag here, and null becomes "Untagged"; Unity rejects a tag that
    /// is not defined in the project.
    /// </summary>
    public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
    /// <summary>
    /// A tag that is not defined just gives false in this stub; Unity reports an error for it.
    /// </summary>
    public bool CompareTag(string t) => _tag == t;
    public bool activeSelf => activeFlag;
    public bool activeInHierarchy => !destroyed && activeFlag && (transform.parentT == null || transform.parentT.go.activeInHierarchy);
    // Unity 4 meaning: reads activeInHierarchy, writes SetActive.
    public bool active { get => activeInHierarchy; set => SetActive(value); }
    public void SetActive(bool value)
    {
        if (activeFlag == value) return;
        Engine.ChangeActivity(this, () => activeFlag = value);
    }
    public void SetActiveRecursively(bool state) => Engine.ChangeActivity(this, () => { foreach (var g in Engine.Subtree(this)) g.activeFlag = state; });

    public Component AddComponent(Type type) => Engine.AddComponent(this, type);
    public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

    public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    // By class name (engine or game type, base classes included); null if none.
    public Component GetComponent(string type) => components.FirstOrDefault(c => Engine.IsNamed(c.GetType(), type));
    public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
    public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
    // This object and its descendants, depth first, active objects only.
    public Component[] GetComponentsInChildren(Type type) =>
        Engine.Subtree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();

    public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
    public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
    public void SendMessage(string methodName, SendMessageOptions options) => Engine.SendMessage(this, methodName, null, false, options);
    public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value, true, options);
    public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, false, SendMessageOptions.RequireReceiver);
    public void BroadcastMessage(string methodName, object value) => BroadcastMessage(methodName, value, true, SendMessageOptions.RequireReceiver);
    public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => BroadcastMessage(methodName, value, true, options);
    void BroadcastMessage(string m, object v, bool hasArg, SendMessageOptions o)
    {
        int n = 0;
        foreach (var g in Engine.Subtree(this).ToList()) n += Engine.SendMessage(g, m, v, hasArg, SendMessageOptions.DontRequireReceiver);
        if (n == 0 && o == SendMessageOptions.RequireReceiver && activeInHierarchy) Debug.LogError("BroadcastMessage " + m + " has no receiver!");
    }

    public Animation animation => GetComponent<Animation>();
    public AudioSource audio => GetComponent<AudioSource>();
    public Renderer renderer => GetComponent<Renderer>();
    public Collider collider => GetComponent<Collider>();
    public Camera camera => GetComponent<Camera>();
    public Light light => GetComponent<Light>();
    public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
    public GUITexture guiTexture => GetComponent<GUITexture>();

    // First active object with that name, or with the path "a/b" (a leading "/" means a root).
    public static GameObject Find(string name)
    {
        if (name == null) return null;
        if (!name.Contains('/')) return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        bool rooted = name.StartsWith("/");
        var parts = name.Trim('/').Split('/');
        foreach (var g in Engine.Live())
        {
            if (g.name != parts[0] || (rooted && g.transform.parentT != null)) continue;
            Transform t = g.transform;
            for (int i = 1; i < parts.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.name == parts[i]);
            if (t != null && t.go.activeInHierarchy) return t.go;
        }
        return null;
    }
    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
}

// Something attached to a GameObject.
public class Component : Object
{
    [NonSerialized] internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public override string name { get => go?.name; set { if (go != null) go.name = value; } }
    public string tag { get => go.tag; set => go.tag = value; }
    public bool CompareTag(string t) => go.CompareTag(t);

    public Component GetComponent(Type type) => go.GetComponent(type);
    public T GetComponent<T>() => go.GetComponent<T>();
    public Component GetComponent(string type) => go.GetComponent(type);
    public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type);
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

    public void SendMessage(string methodName) => go.SendMessage(methodName);
    public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
    public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
    public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
    public void BroadcastMessage(string methodName, object value) => go.BroadcastMessage(methodName, value);

    public Animation animation => go.animation;
    public AudioSource audio => go.audio;
    public Renderer renderer => go.renderer;
    public Collider collider => go.collider;
    public Camera camera => go.camera;
    public Light light => go.light;
    public ParticleEmitter particleEmitter => go.particleEmitter;
    public GUITexture guiTexture => go.guiTexture;
}

// A component that can be enabled; disabled behaviours get no Update.
public class Behaviour : Component
{
    bool _enabled = true;
    public bool enabled
    {
        get => _enabled;
        set
        {
            if (_enabled == value) return;
            _enabled = value;
            if (this is MonoBehaviour mb && mb.awoken && go != null && go.activeInHierarchy && !destroyed)
                Engine.Message(mb, value ? "OnEnable" : "OnDisable");
        }
    }
    public bool isActiveAndEnabled => !destroyed && _enabled && go != null && go.activeInHierarchy;
}

// Base of the game's scripts: engine messages (Awake, Start, Update, ...) are found by reflection, private ones included.
public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool awoken, started;

    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
    public Coroutine StartCoroutine(string methodName, object value)
    {
        var m = Engine.FindMethod(GetType(), methodName, value, value != null);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
        return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null));
    }
    public static void print(object message) => Debug.Log(message);
}

// Position, rotation and scale of an object, in a parent/children hierarchy. World values are the parent's composed with the local ones.
public sealed class Transform : Component, IEnumerable
{
    [NonSerialized] internal Transform parentT;
    [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
    [NonSerialized] Vector3 lp, ls = new Vector3(1, 1, 1);
    [NonSerialized] Quaternion lr = Quaternion.identity;

    internal Transform() { }

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = Quaternion.Normalize(value); }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

    public Vector3 position
    {
        get => parentT == null ? lp : parentT.TransformPoint(lp);
        set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => parentT == null ? lr : parentT.rotation * lr;
        set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    // Product of the scales up the hierarchy (rotation ignored).
    public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    public Vector3 TransformPoint(Vector3 p)
    {
        var q = lp + lr * Vector3.Scale(ls, p);
        return parentT == null ? q : parentT.TransformPoint(q);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        var q = parentT == null ? p : parentT.InverseTransformPoint(p);
        q = Quaternion.Inverse(lr) * (q - lp);
        return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
    }
    static float Div(float a, float b) => b == 0 ? 0 : a / b;
    public Vector3 TransformDirection(Vector3 d) => rotation * d;

    // Moves in local axes.
    public void Translate(Vector3 translation) => position += TransformDirection(translation);
    // Rotates about the local axes (euler angles in degrees).
    public void Rotate(Vector3 eulerAngles) => localRotation = lr * Quaternion.Euler(eulerAngles);
    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }
    public void LookAt(Transform target) => LookAt(target.position);
    public void LookAt(Vector3 worldPosition)
    {
        var d = worldPosition - position;
        if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
    }

    // Setting keeps the world position, rotation and scale.
    public Transform parent
    {
        get => parentT;
        set
        {
            if (value == parentT) return;
            if (value != null && value.IsChildOf(this)) { Debug.LogError("Cannot make " + name + " a child of its own descendant."); return; }
            Vector3 p = position, s = lossyScale; Quaternion r = rotation;
            Engine.ChangeActivity(go, () =>
            {
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p; rotation = r;
                var ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            });
        }
    }
    internal void SetParentRaw(Transform p) { parentT = p; p?.children.Add(this); }
    internal void SetLocal(Vector3 p, Quaternion r, Vector3 s) { lp = p; lr = r; ls = s; }
    public Transform root => parentT == null ? this : parentT.root;
    public int childCount => children.Count;
    /// <summary>
    /// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws its
    /// own UnityException.
    /// </summary>
    public Transform GetChild(int index) => children[index];
    // Direct child by name, or a path "a/b" below this transform.
    public Transform Find(string n)
    {
        Transform t = this;
        foreach (var part in n.Split('/'))
        {
            t = t.children.FirstOrDefault(c => c.name == part);
            if (t == null) return null;
        }
        return t;
    }
    // True when parent is this transform or one of its ancestors.
    public bool IsChildOf(Transform parent)
    {
        for (var t = this; t != null; t = t.parentT) if (ReferenceEquals(t, parent)) return true;
        return false;
    }
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
}

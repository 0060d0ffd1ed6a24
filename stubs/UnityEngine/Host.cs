// Plain stand-in of the Unity engine (the host's part: the frame loop and the calls that drive it), for running the scripts without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// The one entry point for whoever drives a scene (tests, the example): build objects with new GameObject/AddComponent,
/// then run frames and act as the player. All engine state is static; call Reset() first.
/// Each Frame() lasts Step = 1/50 s of simulated time and runs, in order: pending input, Start (first time), FixedUpdate (once),
/// Update, coroutines, animation/audio clocks, LateUpdate, OnGUI (one pass; the GUI record is rebuilt), end-of-frame destroys
/// and level loads; then the one-frame input flags, clicks and key event are cleared. A script that throws is logged
/// ("Error: ...") and the loop goes on. Triggers, collisions and mouse-over are not detected: send them with Send().
/// </summary>
public static class Host
{
    /// <summary>Length of a frame (and of a fixed step) in seconds.</summary>
    public const float Step = 0.02f;

    /// <summary>Destroys every object at once (no messages) and clears input, typed text, clicks, GUI record, logs, URLs, levels, time and all static engine state.</summary>
    public static void Reset() => Engine.Reset();
    /// <summary>Runs one frame.</summary>
    public static void Frame() => Engine.Frame();
    public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
    /// <summary>Runs frames until that much simulated time has passed (rounded up to whole frames).</summary>
    public static void RunFor(float seconds) => Frames((int)Math.Ceiling(seconds / Step - 1e-4));

    /// <summary>Held from the next frame (GetKeyDown true in that frame, GetKey until released).</summary>
    public static void PressKey(KeyCode k) => Input.Queue(k, true, Engine.frame + 1);
    /// <summary>Released in the next frame (GetKeyUp true in that frame).</summary>
    public static void ReleaseKey(KeyCode k) => Input.Queue(k, false, Engine.frame + 1);
    /// <summary>Down in the next frame, up in the one after. Runs no frame.</summary>
    public static void TapKey(KeyCode k) { Input.Queue(k, true, Engine.frame + 1); Input.Queue(k, false, Engine.frame + 2); }
    /// <summary>Input.GetAxis(name) returns value until changed.</summary>
    public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
    public static void SetMousePosition(Vector3 p) => Input.mousePosition = p;
    public static void PressMouseButton(int b) => PressKey(KeyCode.Mouse0 + b);
    public static void ReleaseMouseButton(int b) => ReleaseKey(KeyCode.Mouse0 + b);

    /// <summary>In the next frame, the first GUI button drawn with that text (a texture button: the texture's name) returns true, once.</summary>
    public static void ClickButton(string text) => GUI.clicks.Add(text);
    /// <summary>The next text/password field drawn with that control name (GUI.SetNextControlName), or whose last Label drawn before it has
    /// that text (compared trimmed, a final ':' ignored), returns text (cut to its maxLength), once; until then it stays pending.</summary>
    public static void Type(string fieldKey, string text) => GUI.typedByKey.Add((fieldKey, text));
    /// <summary>The nth text/password field drawn in a frame (0-based) returns text, once; until then it stays pending.</summary>
    public static void Type(int fieldIndex, string text) => GUI.typedByIndex[fieldIndex] = text;
    /// <summary>During the next frame's OnGUI calls Event.current is a keyDown with that key and character
    /// (by default '\n' for Return/KeypadEnter, the letter, digit or ' ' for those keys). Several are sent one per frame.</summary>
    public static void SendKeyEvent(KeyCode k, char character = '\0')
    {
        if (character == '\0')
            character = k == KeyCode.Return || k == KeyCode.KeypadEnter ? '\n' : k == KeyCode.Space ? ' '
                : k >= KeyCode.A && k <= KeyCode.Z ? (char)('a' + (k - KeyCode.A)) : k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9 ? (char)('0' + (k - KeyCode.Alpha0)) : '\0';
        Engine.keyEvents.Enqueue(new Event { type = EventType.KeyDown, keyCode = k, character = character });
    }

    /// <summary>Sends an engine message (OnTriggerEnter, OnMouseDown, ...) to every script on the (active) object, disabled ones included, private
    /// methods reached, with the argument or to the parameterless form; an IEnumerator method is started as a coroutine. A GameObject given
    /// where a Collider is expected is converted to its collider. Runs no frame. Returns the last receiver's return value (a Coroutine for IEnumerator ones).</summary>
    public static object Send(GameObject go, string message, object arg = null)
    {
        object last = null;
        Engine.SendMessage(go, message, arg, arg != null, SendMessageOptions.DontRequireReceiver, r => last = r);
        return last;
    }

    /// <summary>Controls drawn during the last GUI pass, in order.</summary>
    public static IReadOnlyList<GuiControl> Drawn => GUI.drawn.ToList();
    /// <summary>Whether any control of the last GUI pass has a text containing text.</summary>
    public static bool WasDrawn(string text) => GUI.drawn.Any(c => c.Text.Contains(text));
    public static IReadOnlyList<string> OpenedUrls => Engine.urls;
    /// <summary>Every Debug.Log/LogWarning/LogError line and logged exception, in order.</summary>
    public static IReadOnlyList<string> Log { get { lock (Engine.log) return Engine.log.ToList(); } }
    public static string LoadedLevel => Application.loadedLevelName;
    /// <summary>Every level loaded, in order, additive ones included.</summary>
    public static IReadOnlyList<string> LoadedLevels => Engine.loadedLevels;
}

/// <summary>Scene registry, message dispatch, coroutines and the frame loop.</summary>
internal static class Engine
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<string> log = new List<string>(), urls = new List<string>(), loadedLevels = new List<string>();
    internal static readonly Queue<Event> keyEvents = new Queue<Event>();
    static readonly List<string> levelIndex = new List<string>();
    static readonly List<(Object obj, double at)> toDestroy = new List<(Object, double)>();
    static readonly List<Coroutine> coroutines = new List<Coroutine>();
    static readonly List<(string name, bool additive, AsyncOperation op, int frame)> loads = new List<(string, bool, AsyncOperation, int)>();
    static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
    internal static int frame;
    internal static double time;
    static bool inFrame;

    internal static void Write(string line) { lock (log) log.Add(line); Console.WriteLine(line); }
    internal static void Register(GameObject g) => objects.Add(g);
    internal static IEnumerable<GameObject> Live() => objects;
    internal static IEnumerable<Collider> Colliders() =>
        objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
    internal static List<GameObject> Subtree(GameObject g)
    {
        var list = new List<GameObject>();
        void Walk(Transform t) { list.Add(t.gameObject); foreach (var c in t.children) Walk(c); }
        Walk(g.transform);
        return list;
    }
    internal static bool IsNamed(Type t, string name)
    {
        for (; t != null; t = t.BaseType) if (t.Name == name) return true;
        return false;
    }

    // ---- activity, components ----
    internal static void ChangeActivity(GameObject g, Action change)
    {
        if (g == null) { change(); return; }
        var sub = Subtree(g);
        var before = sub.Select(x => x.activeInHierarchy).ToArray();
        change();
        for (int i = 0; i < sub.Count; i++)
        {
            bool now = sub[i].activeInHierarchy;
            if (now == before[i]) continue;
            foreach (var mb in sub[i].components.OfType<MonoBehaviour>().ToList())
            {
                if (now && !mb.awoken) Wake(mb);
                else if (mb.awoken && mb.enabled) Message(mb, now ? "OnEnable" : "OnDisable");
            }
        }
    }
    static void Wake(MonoBehaviour mb)
    {
        mb.awoken = true;
        Message(mb, "Awake");
        if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable");
    }
    internal static Component AddComponent(GameObject g, Type type)
    {
        if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
        { Debug.LogError("AddComponent: cannot add " + type + " to " + g.name); return null; }
        Component c;
        try { c = (Component)Activator.CreateInstance(type, true); }
        catch (TargetInvocationException e) { LogException(e.InnerException, type.Name + " constructor"); return null; }
        c.go = g;
        g.components.Add(c);
        if (c is MonoBehaviour mb && g.activeInHierarchy) Wake(mb);
        return c;
    }

    // ---- messages ----
    static MethodInfo[] Candidates(Type type, string name)
    {
        if (methods.TryGetValue((type, name), out var found)) return found;
        found = Array.Empty<MethodInfo>();
        for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).ToArray();
            if (m.Length > 0) { found = m; break; }
        }
        return methods[(type, name)] = found;
    }
    /// <summary>The method to call: a one-parameter form accepting the argument (when there is one), else the parameterless form.</summary>
    internal static MethodInfo FindMethod(Type type, string name, object arg, bool hasArg) => Pick(Candidates(type, name), arg, hasArg, out _);
    static MethodInfo Pick(MethodInfo[] c, object arg, bool hasArg, out object[] args)
    {
        args = null;
        if (hasArg)
            foreach (var m in c.Where(m => m.GetParameters().Length == 1))
                if (Convert(m.GetParameters()[0].ParameterType, arg, out var v)) { args = new[] { v }; return m; }
        return c.FirstOrDefault(m => m.GetParameters().Length == 0);
    }
    static bool Convert(Type p, object arg, out object v)
    {
        v = arg;
        if (arg == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
        if (p.IsInstanceOfType(arg)) return true;
        if (typeof(Component).IsAssignableFrom(p) && (arg is GameObject || arg is Component))
            return (v = (arg as GameObject ?? ((Component)arg).gameObject).GetComponent(p)) != null;
        if (p == typeof(GameObject) && arg is Component c) { v = c.gameObject; return true; }
        try { if (arg is IConvertible && (p.IsPrimitive || p == typeof(string))) { v = System.Convert.ChangeType(arg, p); return true; } } catch (Exception) { }
        return false;
    }
    /// <summary>Calls an engine message (no argument) on one script, if it has it.</summary>
    internal static object Message(MonoBehaviour mb, string name)
    {
        var m = Pick(Candidates(mb.GetType(), name), null, false, out _);
        return m == null ? null : Call(mb, m, null);
    }
    static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
    {
        try
        {
            var r = m.Invoke(mb, args);
            return r is IEnumerator e && typeof(IEnumerator).IsAssignableFrom(m.ReturnType) ? StartCoroutine(mb, e) : r;
        }
        catch (TargetInvocationException e) { LogException(e.InnerException, mb.GetType().Name + "." + m.Name); }
        return null;
    }
    internal static void LogException(Exception e, string where)
    {
        Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        Console.WriteLine(e.StackTrace);
    }
    /// <summary>SendMessage: every script of an active object, disabled ones included. Returns the number of receivers.</summary>
    internal static int SendMessage(GameObject g, string name, object arg, bool hasArg, SendMessageOptions o, Action<object> result = null)
    {
        if (g == null || !g.activeInHierarchy) return 0;
        int n = 0;
        foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
        {
            if (mb.destroyed) continue;
            var c = Candidates(mb.GetType(), name);
            var m = Pick(c, arg, hasArg, out var args);
            if (m == null && c.Length > 0)
            {
                n++;
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": no form takes " + (hasArg ? "the argument " + arg : "no parameters"));
                continue;
            }
            if (m == null) continue;
            n++;
            var r = Call(mb, m, args);
            result?.Invoke(r);
        }
        if (n == 0 && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        return n;
    }

    // ---- coroutines ----
    internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
    {
        if (routine == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
        if (mb.destroyed || !mb.gameObject.activeInHierarchy)
        { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
        var c = new Coroutine { owner = mb, routine = routine };
        coroutines.Add(c);
        Advance(c);
        return c;
    }
    static void Advance(Coroutine c)
    {
        try
        {
            if (!c.routine.MoveNext()) { c.done = true; return; }
        }
        catch (Exception e) { c.done = true; LogException(e, c.owner.GetType().Name + " coroutine"); return; }
        c.wait = c.routine.Current;
        c.waitFrame = frame;
        if (c.wait is WaitForSeconds w) c.resumeAt = time + w.seconds;
        else if (c.wait is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
    }
    static bool Ready(Coroutine c) => c.wait switch
    {
        WaitForSeconds _ => frame > c.waitFrame && time >= c.resumeAt - 1e-6,
        Coroutine child => child.done,
        AsyncOperation op => op.isDone,
        _ => frame > c.waitFrame,
    };
    static void RunCoroutines()
    {
        foreach (var c in coroutines.ToList())
        {
            if (c.done) continue;
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
            if (Ready(c)) Advance(c);
        }
        coroutines.RemoveAll(c => c.done);
    }

    // ---- destroy, clone, levels ----
    internal static void ScheduleDestroy(Object obj, float t)
    {
        if (!ReferenceEquals(obj, null)) toDestroy.Add((obj, time + t));
    }
    static void DestroyNow(Object obj)
    {
        if (obj.destroyed) return;
        if (obj is GameObject g) DestroyObject(g);
        else if (obj is Transform) Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
        else if (obj is Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken) { if (mb.isActiveAndEnabled) Message(mb, "OnDisable"); Message(mb, "OnDestroy"); }
            c.destroyed = true;
            c.gameObject?.components.Remove(c);
        }
        else obj.destroyed = true;
    }
    static void DestroyObject(GameObject g)
    {
        var sub = Subtree(g);
        foreach (var x in sub)
            foreach (var mb in x.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
            { if (mb.isActiveAndEnabled) Message(mb, "OnDisable"); Message(mb, "OnDestroy"); }
        g.transform.parentT?.children.Remove(g.transform);
        foreach (var x in sub)
        {
            x.destroyed = true;
            foreach (var c in x.components) c.destroyed = true;
            objects.Remove(x);
        }
    }
    internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
    {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = original as GameObject ?? (original as Component)?.gameObject;
        if (src == null) { var a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var pairs = new List<(Component from, Component to)>();
        GameObject Copy(GameObject s, Transform parent, bool root)
        {
            var g = new GameObject(root ? s.name + "(Clone)" : s.name) { tag = s.tag, layer = s.layer };
            g.activeFlag = s.activeFlag;
            map[s] = g; map[s.transform] = g.transform;
            g.transform.SetLocal(s.transform.localPosition, s.transform.localRotation, s.transform.localScale);
            if (parent != null) g.transform.SetParentRaw(parent);
            foreach (var c in s.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g; g.components.Add(n);
                map[c] = n; pairs.Add((c, n));
            }
            foreach (var child in s.transform.children.ToList()) Copy(child.gameObject, g.transform, false);
            return g;
        }
        var copy = Copy(src, null, true);
        foreach (var (from, to) in pairs) CopyFields(from, to, map);
        copy.transform.position = pos ?? src.transform.position;
        copy.transform.rotation = rot ?? src.transform.rotation;
        foreach (var x in Subtree(copy).Where(x => x.activeInHierarchy))
            foreach (var mb in x.components.OfType<MonoBehaviour>().ToList()) if (!mb.awoken && !mb.destroyed) Wake(mb);
        return (Object)map[original];
    }
    // As Unity does: engine components keep all their state; a script's clone gets copies of the
    // fields Unity serializes (public, not [NonSerialized], of a type Unity serializes), references
    // into the original's hierarchy pointed at the copy; every other field keeps its initializer's value.
    static void CopyFields(object from, object to, Dictionary<object, object> map)
    {
        var engine = typeof(Object).Assembly;
        for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
#pragma warning disable SYSLIB0050
                if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly
                    && (t.Assembly == engine || (f.IsPublic && Serialized(f.FieldType))))
#pragma warning restore SYSLIB0050
                    f.SetValue(to, Map(f.GetValue(from), map));
    }
    static bool Serialized(Type t)
    {
        if (Element(t) is Type e) return Element(e) == null && Serialized(e);
        return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
               && !t.Assembly.GetName().Name.StartsWith("System");
    }
    static Type Element(Type t) =>
        t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
    static object Map(object v, Dictionary<object, object> map)
    {
        switch (v)
        {
            case null: return null;
            case Object o: return map.TryGetValue(o, out var c) ? c : o;
            case Array a when !a.GetType().GetElementType().IsPrimitive:
                var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) arr.SetValue(Map(a.GetValue(i), map), i);
                return arr;
            case Array a: return a.Clone();
            case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) list.Add(Map(x, map));
                return list;
            case var x when x.GetType().IsClass && !(x is string) && Serialized(x.GetType()):
                var copy = Activator.CreateInstance(x.GetType(), true);
                CopyFields(x, copy, map);
                return copy;
            default: return v;
        }
    }
    internal static AsyncOperation RequestLoad(string name, bool additive, bool async)
    {
        if (!async)
        {
            if (inFrame) loads.Add((name, additive, null, frame)); else DoLoad(name, additive);
            return null;
        }
        var op = new AsyncOperation();
        loads.Add((name, additive, op, (inFrame ? frame : frame + 1) + 1));
        return op;
    }
    static void DoLoad(string name, bool additive)
    {
        if (!levelIndex.Contains(name)) levelIndex.Add(name);
        int index = levelIndex.IndexOf(name);
        if (!additive)
            foreach (var root in objects.Where(g => g.transform.parentT == null && !g.keepOnLoad).ToList()) DestroyObject(root);
        Application.loadedLevelName = name;
        Application.loadedLevel = index;
        loadedLevels.Add(name);
        if (additive) return;
        foreach (var g in objects.ToList().Where(g => g.activeInHierarchy))
            foreach (var mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
            {
                var m = Pick(Candidates(mb.GetType(), "OnLevelWasLoaded"), index, true, out var args);
                if (m != null) Call(mb, m, args);
            }
    }

    // ---- frame loop ----
    static List<MonoBehaviour> Running() =>
        objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.enabled).ToList();
    static void EnsureStarted(MonoBehaviour b)
    {
        if (b.started || !b.awoken || !b.isActiveAndEnabled) return;
        b.started = true;
        Message(b, "Start");
    }
    static void Phase(string name)
    {
        foreach (var b in Running())
        {
            if (!b.isActiveAndEnabled) continue;
            EnsureStarted(b);
            if (b.isActiveAndEnabled) Message(b, name);
        }
    }
    internal static void Frame()
    {
        if (inFrame) throw new InvalidOperationException("Host.Frame() called from inside a frame");
        inFrame = true;
        try
        {
            frame++;
            time = frame * (double)Host.Step;
            Input.BeginFrame(frame);
            foreach (var b in Running()) EnsureStarted(b);
            Phase("FixedUpdate");
            Phase("Update");
            RunCoroutines();
            foreach (var g in objects.Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList())
                {
                    if (c is Animation a && a.enabled) a.Advance(Host.Step);
                    else if (c is AudioSource s && s.enabled) s.Advance(Host.Step);
                }
            Phase("LateUpdate");
            GUI.BeginPass();
            var ev = keyEvents.Count > 0 ? keyEvents.Dequeue() : null;
            foreach (var b in Running())
            {
                if (!b.isActiveAndEnabled || Candidates(b.GetType(), "OnGUI").Length == 0) continue;
                EnsureStarted(b);
                GUI.BeginCall();
                Event.current = ev ?? new Event();
                if (b.isActiveAndEnabled) Message(b, "OnGUI");
            }
            Event.current = null;
            GUI.EndPass();
            foreach (var d in toDestroy.Where(d => d.at <= time + 1e-9).ToList()) { toDestroy.Remove(d); DestroyNow(d.obj); }
            foreach (var l in loads.ToList())
            {
                if (l.frame > frame) { if (l.op != null) l.op.progress = 0.9f; continue; }
                loads.Remove(l);
                DoLoad(l.name, l.additive);
                if (l.op != null) { l.op.progress = 1f; l.op.isDone = true; }
            }
        }
        finally
        {
            Input.EndFrame();
            Event.current = null;
            inFrame = false;
        }
    }
    internal static void Reset()
    {
        foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
        objects.Clear(); toDestroy.Clear(); coroutines.Clear(); loads.Clear(); levelIndex.Clear(); loadedLevels.Clear();
        lock (log) log.Clear();
        urls.Clear(); keyEvents.Clear();
        frame = 0; time = 0; inFrame = false;
        Input.Reset(); GUI.Reset(); Application.Reset(); RenderSettings.Reset(); Screen.Reset();
        Event.current = null;
    }
}

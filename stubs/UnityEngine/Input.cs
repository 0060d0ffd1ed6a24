// Plain stand-in of the Unity engine (keyboard, mouse and axes, answered from what the host pressed), for running the scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Keyboard, mouse and axis input answered from host presses queued per frame. KeyCode members here
/// take sequential default values, unlike Unity, where each has a fixed number (A is 97, Space is
/// 32), so casts between ints and KeyCode do not match Unity.
/// </summary>
public enum KeyCode
{
    None, Backspace, Tab, Return, Escape, Space, Delete, Insert, Home, End, PageUp, PageDown,
    UpArrow, DownArrow, RightArrow, LeftArrow,
    Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
    F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
    LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
    Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
}

// Answers from the host's presses (Host.PressKey, ReleaseKey, TapKey, SetAxis, mouse calls). A press or release takes effect at the start of the next frame; Down/Up are true during that frame only.
public static class Input
{
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
    static readonly List<(int frame, KeyCode key, bool press)> pending = new List<(int, KeyCode, bool)>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>();

    static Input()
    {
        for (char c = 'a'; c <= 'z'; c++) names[c.ToString()] = KeyCode.A + (c - 'a');
        for (int i = 0; i <= 9; i++) { names[i.ToString()] = KeyCode.Alpha0 + i; names["[" + i + "]"] = KeyCode.Keypad0 + i; }
        for (int i = 1; i <= 15; i++) names["f" + i] = KeyCode.F1 + (i - 1);
        for (int i = 0; i <= 6; i++) names["mouse " + i] = KeyCode.Mouse0 + i;
        var n = new (string, KeyCode)[]
        {
            ("backspace", KeyCode.Backspace), ("tab", KeyCode.Tab), ("return", KeyCode.Return), ("escape", KeyCode.Escape), ("space", KeyCode.Space),
            ("delete", KeyCode.Delete), ("insert", KeyCode.Insert), ("home", KeyCode.Home), ("end", KeyCode.End), ("page up", KeyCode.PageUp),
            ("page down", KeyCode.PageDown), ("up", KeyCode.UpArrow), ("down", KeyCode.DownArrow), ("right", KeyCode.RightArrow),
            ("left", KeyCode.LeftArrow), ("enter", KeyCode.KeypadEnter), ("left shift", KeyCode.LeftShift), ("right shift", KeyCode.RightShift),
            ("left ctrl", KeyCode.LeftControl), ("right ctrl", KeyCode.RightControl), ("left alt", KeyCode.LeftAlt), ("right alt", KeyCode.RightAlt),
        };
        foreach (var (s, k) in n) names[s] = k;
    }

    // Unity key name ("left alt", "f1", "x", "[0]", ...) to KeyCode; an unknown name throws, as in Unity.
    internal static KeyCode Key(string name) =>
        name != null && names.TryGetValue(name, out var k) ? k : throw new ArgumentException("Input Key named: " + name + " is unknown");

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKey(string name) => GetKey(Key(name));
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
    public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    public static bool GetKeyUp(string name) => GetKeyUp(Key(name));
    // The value the host set with Host.SetAxis (0 if never set).
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
    /// <summary>
    /// No smoothing is applied, so GetAxisRaw returns the same value as GetAxis, unlike Unity,
    /// which smooths keyboard axes in GetAxis. For a name never set, this stub returns 0, while
    /// Unity throws ArgumentException for an axis not set up in the Input Manager.
    /// </summary>
    public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
    public static Vector3 mousePosition { get; internal set; }

    internal static void Queue(KeyCode key, bool press, int frame) => pending.Add((frame, key, press));
    internal static void SetAxis(string name, float value) => axes[name] = value;
    internal static void BeginFrame(int frame)
    {
        foreach (var p in pending.FindAll(p => p.frame <= frame))
        {
            if (p.press) { if (held.Add(p.key)) down.Add(p.key); }
            else if (held.Remove(p.key)) up.Add(p.key);
        }
        pending.RemoveAll(p => p.frame <= frame);
    }
    internal static void EndFrame() { down.Clear(); up.Clear(); }
    internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pending.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
}

// Plain stand-in of the Unity engine (immediate-mode GUI that records what is drawn and answers the host's clicks and typing), for running the scripts without Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum EventType
{
    MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12,
    mouseDown = 0, mouseUp = 1, keyDown = 4, keyUp = 5, repaint = 7, layout = 8, used = 12,
}

// The GUI event of the current OnGUI call: a keyDown carrying the key the host sent (Host.SendKeyEvent) in that frame, otherwise Repaint. Null outside OnGUI.
public class Event
{
    public EventType type { get; set; } = EventType.Repaint;
    public KeyCode keyCode { get; set; }
    public char character { get; set; }
    public void Use() => type = EventType.Used;
    public static Event current { get; internal set; }
}

public class GUIStyle { public string name { get; set; } = ""; }
public class GUISkin : Object { }

// Screen size is fixed at 1024 x 768 in the stand-in.
public static class Screen
{
    public static int width => 1024;
    public static int height => 768;
    public static bool fullScreen { get; set; }
    internal static void Reset() => fullScreen = false;
}

// One control drawn during a GUI pass: Kind ("Button", "Label", "TextField", "PasswordField", "Box", "Window", "DrawTexture"), its screen Rect, its Text (a texture's name for texture controls; the mask for a password), and the name given by GUI.SetNextControlName.
public sealed class GuiControl
{
    internal GuiControl(string kind, Rect rect, string text, string name) { Kind = kind; Rect = rect; Text = text ?? ""; Name = name; }
    public string Kind { get; }
    public Rect Rect { get; }
    public string Text { get; }
    public string Name { get; }
    public override string ToString() => Kind + " \"" + Text + "\" " + Rect;
}

// Nothing is rendered: each control is recorded (see Host.Drawn). A Button is true when the host clicked its text; a text field returns what the host typed into it.
public static class GUI
{
    public delegate void WindowFunction(int id);

    internal static readonly List<GuiControl> drawn = new List<GuiControl>();
    internal static readonly List<string> clicks = new List<string>();
    internal static readonly List<(string key, string text)> typedByKey = new List<(string, string)>();
    internal static readonly Dictionary<int, string> typedByIndex = new Dictionary<int, string>();
    static readonly Stack<Vector2> origins = new Stack<Vector2>();
    static readonly Stack<float[]> areas = new Stack<float[]>();  // x, y, width, cursor (screen coordinates)
    static Vector2 origin;
    static string lastLabel, nextName, focused;
    static int fieldIndex;
    static GUISkin skinSet;
    static readonly GUISkin defaultSkin = new GUISkin { name = "GameSkin" };

    public static GUISkin skin { get => skinSet ?? defaultSkin; set => skinSet = value; }
    public static Color color { get; set; } = Color.white;
    public static Color contentColor { get; set; } = Color.white;

    internal static void BeginPass() { drawn.Clear(); lastLabel = null; nextName = null; fieldIndex = 0; }
    internal static void BeginCall() { skinSet = null; color = contentColor = Color.white; origins.Clear(); areas.Clear(); origin = Vector2.zero; }
    internal static void EndPass() => clicks.Clear();
    internal static void Reset() { drawn.Clear(); clicks.Clear(); typedByKey.Clear(); typedByIndex.Clear(); BeginCall(); BeginPass(); focused = null; }

    static string Record(string kind, Rect r, string text, bool screen = false)
    {
        if (!screen) r = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);
        string n = nextName; nextName = null;
        drawn.Add(new GuiControl(kind, r, text, n));
        return n;
    }
    static bool Clicked(string text)
    {
        int i = clicks.FindIndex(c => c == text);
        if (i < 0) i = clicks.FindIndex(c => c.Trim() == (text ?? "").Trim());
        if (i < 0) return false;
        clicks.RemoveAt(i);
        return true;
    }
    static string Norm(string s) => (s ?? "").Trim().TrimEnd(':').Trim();
    static string Field(string kind, Rect r, string text, int maxLength, bool screen, char mask = '\0')
    {
        string name = nextName, typed = null;
        int k = typedByKey.FindIndex(t => (name != null && t.key == name) || (lastLabel != null && Norm(t.key) == Norm(lastLabel)));
        if (k >= 0) { typed = typedByKey[k].text; typedByKey.RemoveAt(k); }
        else if (typedByIndex.Remove(fieldIndex, out var byIndex)) typed = byIndex;
        fieldIndex++;
        if (typed != null) text = maxLength > 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
        text ??= "";
        Record(kind, r, mask != '\0' ? new string(mask, text.Length) : text, screen);
        return text;
    }

    public static void Label(Rect position, string text) { Record("Label", position, text); lastLabel = text; }
    public static void Box(Rect position, string text) => Record("Box", position, text);
    public static void Box(Rect position, string text, GUIStyle style) => Box(position, text);
    public static void Box(Rect position, Texture image) => Box(position, image?.name);
    public static bool Button(Rect position, string text) { Record("Button", position, text); return Clicked(text); }
    public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
    // A texture button is clicked by the texture's name.
    public static bool Button(Rect position, Texture image) => Button(position, image?.name ?? "");
    public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, image?.name);
    public static string TextField(Rect position, string text) => TextField(position, text, -1);
    public static string TextField(Rect position, string text, int maxLength) => Field("TextField", position, text, maxLength, false);
    public static string PasswordField(Rect position, string password, char maskChar, int maxLength) => Field("PasswordField", position, password, maxLength, false, maskChar);

    public static void BeginGroup(Rect position) { origins.Push(origin); origin = new Vector2(origin.x + position.x, origin.y + position.y); }
    public static void EndGroup() { if (origins.Count > 0) origin = origins.Pop(); }
    // Records the window and calls its function at once, its controls placed inside it.
    public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
    {
        Record("Window", clientRect, text);
        BeginGroup(clientRect);
        var a = new[] { origin.x + 4, origin.y + 20, clientRect.width - 8, 0f };
        areas.Push(a);
        try { func(id); }
        finally { if (areas.Count > 0 && areas.Peek() == a) areas.Pop(); EndGroup(); }
        return clientRect;
    }
    public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) => Window(id, clientRect, func, text);

    public static void SetNextControlName(string name) => nextName = name;
    public static void FocusControl(string name) => focused = name;
    public static string GetNameOfFocusedControl() => focused ?? "";

    // GUILayout places controls one under the other in the current area.
    internal static Rect NextLayoutRect(float h)
    {
        if (areas.Count == 0) areas.Push(new[] { origin.x, origin.y, (float)Screen.width, 0f });
        var a = areas.Peek();
        var r = new Rect(a[0], a[1] + a[3], a[2], h);
        a[3] += h + 2;
        return r;
    }
    internal static void LayoutSpace(float px) => NextLayoutRect(px - 2);
    internal static void PushArea(Rect r) => areas.Push(new[] { origin.x + r.x, origin.y + r.y, r.width, 0f });
    internal static void PopArea() { if (areas.Count > 0) areas.Pop(); }
    internal static void LayoutLabel(string text) { Record("Label", NextLayoutRect(20), text, true); lastLabel = text; }
    internal static bool LayoutButton(string text) { Record("Button", NextLayoutRect(20), text, true); return Clicked(text); }
    internal static string LayoutTextField(string text) => Field("TextField", NextLayoutRect(20), text, -1, true);
}

// Automatic layout: controls are stacked vertically in the current area (horizontal groups are not laid side by side).
public static class GUILayout
{
    public static void Label(string text) => GUI.LayoutLabel(text);
    public static bool Button(string text) => GUI.LayoutButton(text);
    public static string TextField(string text) => GUI.LayoutTextField(text);
    public static void Space(float pixels) => GUI.LayoutSpace(pixels);
    public static void FlexibleSpace() { }
    public static void BeginHorizontal() { }
    public static void EndHorizontal() { }
    public static void BeginVertical() { }
    public static void EndVertical() { }
    public static void BeginArea(Rect screenRect) => GUI.PushArea(screenRect);
    public static void EndArea() => GUI.PopArea();
    // Returns the position as given (no content size is known, so nothing is clamped).
    public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
    public static void EndScrollView() { }
}

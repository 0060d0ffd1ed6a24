// Plain stand-in of the Unity engine (Application, level loading, Debug, Time, coroutine yield types), for running the scripts without Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class YieldInstruction { }
// Resumes the coroutine once that many seconds of simulated time have passed.
public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
// A started coroutine; yielding it waits until it has finished.
public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal object wait;
    internal int waitFrame;
    internal double resumeAt;
}
// An asynchronous level load; done on a later frame (yield it to wait).
public class AsyncOperation : YieldInstruction
{
    public bool isDone { get; internal set; }
    public float progress { get; internal set; }
}

// Levels are names only (no scene content is loaded): a non-additive load destroys every root object not kept by DontDestroyOnLoad, then sends
// OnLevelWasLoaded(index) to the survivors. LoadLevel called during a frame takes effect at the end of that frame (at once outside a frame);
// the async forms finish at the end of a later frame, so at least one whole frame sees isDone false.
public static class Application
{
    public static string loadedLevelName { get; internal set; } = "";
    // Index of the loaded level: levels are numbered in the order they are first loaded, from 0.
    public static int loadedLevel { get; internal set; }
    public static bool isWebPlayer => false;
    public static bool isEditor => false;
    public static bool runInBackground { get; set; }

    public static void LoadLevel(string name) => Engine.RequestLoad(name, false, false);
    public static void LoadLevelAdditive(string name) => Engine.RequestLoad(name, true, false);
    public static AsyncOperation LoadLevelAsync(string levelName) => Engine.RequestLoad(levelName, false, true);
    public static AsyncOperation LoadLevelAdditiveAsync(string levelName) => Engine.RequestLoad(levelName, true, true);
    // Opens nothing: recorded (Host.OpenedUrls) and logged.
    public static void OpenURL(string url) { Engine.urls.Add(url); Debug.Log("Application.OpenURL: " + url); }
    // Runs nothing: logged.
    public static void ExternalEval(string script) => Debug.Log("Application.ExternalEval: " + script);
    internal static void Reset() { loadedLevelName = ""; loadedLevel = 0; runInBackground = false; }
}

public static class Security
{
    public static bool PrefetchSocketPolicy(string ip, int atPort) => true;
}

// Prints to the console and keeps every line (Host.Log); warnings and errors are prefixed "Warning: " / "Error: ".
public static class Debug
{
    public static void Log(object message) => Engine.Write(Text(message));
    public static void LogWarning(object message) => Engine.Write("Warning: " + Text(message));
    public static void LogError(object message) => Engine.Write("Error: " + Text(message));
    static string Text(object m) => m == null ? "Null" : m is Object o && o == null ? "null" : m.ToString();
}

// Simulated clock: every frame lasts exactly Host.Step (1/50 s), fixed steps too, so FixedUpdate runs once per frame.
public static class Time
{
    public static float time => (float)Engine.time;
    public static float deltaTime => Host.Step;
    public static float fixedDeltaTime => Host.Step;
    public static int frameCount => Engine.frame;
}

// Stand-in for Unity's player loop (Engine, the host's handle on it), Time, Debug, Application and Screen.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<Component> comps = new List<Component>();
    internal static readonly List<Transform> roots = new List<Transform>(), assets = new List<Transform>();
    internal static readonly List<Coroutine> routines = new List<Coroutine>();
    internal static readonly List<Object> later = new List<Object>();
    internal static bool inFrame, dirty;
    internal static int hold;
    static readonly Dictionary<(Type, string), (MethodInfo, int)> methods = new Dictionary<(Type, string), (MethodInfo, int)>();

    // Outside a frame (the host or a test building objects) and while a scene builder or
    // Instantiate runs, Awake waits, so that serialized fields can be wired first.
    static bool Holding => !inFrame || hold > 0;

    public static void Frame()
    {
        inFrame = true;
        try
        {
            Time.Advance();
            Input.BeginFrame();
            if (dirty) RefreshAll();
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour mb && mb.on && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
            EventSystems.EventSystem.Process();
            Physics2D.Step();
            Call("Update");
            Step(false);
            foreach (var c in comps.ToArray()) (c as Animator)?.Tick();
            Call("LateUpdate");
            LayoutRebuilder.Run();
            Step(true);
            foreach (var o in later.ToArray()) { later.Remove(o); Object.DestroyImmediate(o); }
            comps.RemoveAll(c => c.destroyed);
            SceneManager.Load();
        }
        finally { inFrame = false; }
    }

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 60); i > 0 && !Application.quitting; i--) Frame();
    }

    // Destroys everything and starts the world afresh; scene builders stay. Enabled scripts get
    // OnDisable first, as on an unload, so that they let go of static events.
    public static void Reset()
    {
        foreach (var c in comps.ToArray())
            if (c is MonoBehaviour mb && mb.on && !mb.destroyed) { mb.on = false; Send(mb, "OnDisable"); }
        foreach (var c in comps) { c.destroyed = true; c.gameObject.destroyed = true; }
        comps.Clear(); roots.Clear(); assets.Clear(); routines.Clear(); later.Clear();
        Physics2D.touching.Clear(); LayoutRebuilder.marked.Clear(); Resources.Clear(); EventSystems.EventSystem.pressed.Clear(); EventSystems.EventSystem.pressedAt.Clear();
        inFrame = dirty = Application.quitting = false;
        hold = 0;
        SceneManager.pending = null;
        SceneManager.active = "";
        Time.Reset();
        Random.InitState(0);
        Input.Reset();
        PlayerPrefs.Load();
    }

    // A prefab: kept out of the scene (never active, never found, kept across scene loads);
    // Instantiate of it makes live scene objects.
    public static GameObject Prefab(GameObject go)
    {
        go.transform.Siblings.Remove(go.transform);
        go.asset = true;
        assets.Add(go.transform);
        Refresh(go);
        return go;
    }

    // The app goes to the background (true) or comes back (false).
    public static void Pause(bool paused)
    {
        foreach (var c in comps.ToArray())
            if (c is MonoBehaviour mb && mb.on && !mb.destroyed) Send(mb, "OnApplicationPause", paused);
    }

    // Every active scene object, in hierarchy order.
    internal static IEnumerable<GameObject> Scene()
    {
        foreach (var r in roots.ToArray())
            foreach (var go in r.gameObject.Tree())
                if (go.activeInHierarchy) yield return go;
    }

    internal static void Refresh(GameObject go)
    {
        foreach (var g in go.Tree())
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb) UpdateState(mb);
    }

    internal static void RefreshAll()
    {
        dirty = false;
        foreach (var t in roots.ToArray()) Refresh(t.gameObject);
    }

    // Awake once when first active in hierarchy, then OnEnable/OnDisable as enabled and active change.
    internal static void UpdateState(MonoBehaviour mb)
    {
        if (mb.destroyed) return;
        bool act = mb.gameObject.activeInHierarchy;
        if (!act) mb.StopAllCoroutines();
        if (!mb.awoken)
        {
            if (!act) return;
            if (Holding) { dirty = true; return; }
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.destroyed) return;
            act = mb.gameObject.activeInHierarchy;
        }
        bool on = act && mb.enabled;
        if (on == mb.on) return;
        mb.on = on;
        Send(mb, on ? "OnEnable" : "OnDisable");
    }

    static (MethodInfo m, int n) Method(Type type, string name)
    {
        if (methods.TryGetValue((type, name), out var r)) return r;
        for (var t = type; r.Item1 == null && t != null && t != typeof(object); t = t.BaseType)
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && m.GetParameters().Length <= 1) { r = (m, m.GetParameters().Length); break; }
        return methods[(type, name)] = r;
    }

    // Calls the message method by name, as Unity does; an exception is printed and play goes on.
    internal static void Send(object target, string name, object arg = null)
    {
        var (m, n) = Method(target.GetType(), name);
        if (m == null) return;
        try { m.Invoke(target, n == 0 ? null : new[] { arg }); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    // Only scripts already on when the pass starts take part in it; one turned on during it waits a frame.
    static void Call(string name)
    {
        foreach (var mb in comps.OfType<MonoBehaviour>().Where(mb => mb.on && mb.started).ToArray())
            if (mb.on && !mb.destroyed && Method(mb.GetType(), name).Item1 != null) Send(mb, name);
    }

    static void Step(bool endOfFrame)
    {
        foreach (var c in routines.ToArray())
            if (c.Ready(endOfFrame)) c.Advance();
        routines.RemoveAll(c => c.done);
    }
}

public static class Time
{
    internal static double t, ut;
    public static float time => (float)t;
    public static float unscaledTime => (float)ut;
    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float timeScale { get; set; } = 1;
    public static int frameCount { get; private set; }

    internal static void Advance()
    {
        unscaledDeltaTime = 1 / 60f;
        deltaTime = unscaledDeltaTime * timeScale;
        t += deltaTime;
        ut += unscaledDeltaTime;
        frameCount++;
    }
    internal static void Reset() { t = ut = deltaTime = unscaledDeltaTime = frameCount = 0; timeScale = 1; }
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    public static void LogError(object message, Object context) { LogError(message); }
    public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
}

public static class Application
{
    internal static bool quitting;
    public static bool isPlaying => true;
    public static void Quit() { quitting = true; }
}

public static class Screen
{
    public static int width => 1280;
    public static int height => 720;
    public static float dpi => 200;
}

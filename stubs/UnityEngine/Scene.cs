// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
}

public static class SceneManager
{
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    internal static string active = "", pending;

    public static void Register(string name, Action build) { builders[name] = build; }
    public static Scene GetActiveScene() => new Scene { name = active };

    // Done at the end of the frame.
    public static void LoadScene(string sceneName)
    {
        if (builders.ContainsKey(sceneName)) pending = sceneName;
        else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
    }

    // Every object not kept by DontDestroyOnLoad is disabled and destroyed, then the builder runs;
    // Awake and OnEnable follow once the whole scene is built.
    internal static void Load()
    {
        if (pending == null) return;
        var name = pending;
        pending = null;
        foreach (var t in Engine.roots.ToArray())
            if (!t.gameObject.keep) Object.DestroyImmediate(t.gameObject);
        active = name;
        Engine.hold++;
        try { builders[name](); }
        finally { Engine.hold--; }
        Engine.RefreshAll();
    }
}

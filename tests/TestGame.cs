using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on an empty save folder of its own, removed at the end of the run.
/// </summary>
public static class TestGame
{
    static readonly string save = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    static TestGame()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE", save);
        Program.RegisterScenes();
        AppDomain.CurrentDomain.ProcessExit += (s, e) =>
        {
            if (Directory.Exists(save))
            {
                Directory.Delete(save, true);
            }
        };
    }

    /// <summary>Wipes the save unless kept, resets the engine and loads the scene.</summary>
    public static void Start(string scene, bool keepSave = false)
    {
        if (!keepSave && Directory.Exists(save))
        {
            Directory.Delete(save, true);
        }
        Engine.Reset();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>The profile the game plays with.</summary>
    public static Profile Active => GlobalBehaviour<ProfileLoader>.Instance.Active;

    /// <summary>Starts the level (index) as the map starts it, over a saved profile that setup prepares; the load happens in the caller's next frame.</summary>
    public static void StartLevel(int level, Action<Profile> setup)
    {
        Start(Scenes.Comic);
        Profile p = new Profile(0);
        setup(p);
        p.Save();
        GameplaySceneArgs.Create().Level = level;
        SceneManager.LoadScene(Scenes.Gameplay);
    }

    /// <summary>Spawns a unit of those stats on that rail at x.</summary>
    public static UnitRefs Spawn(string stats, int rail, float x, float bonusHp = 0f)
    {
        UnitRefs unit = GlobalBehaviour<UnitMgr>.Instance.SpawnUnit(Resources.Load<UnitStats>("Units/" + stats), EUnitType.Normal, rail, 0, bonusHp);
        unit.tr.position = new Vector3(x, unit.tr.position.y);
        return unit;
    }

    /// <summary>The screen pixel of a world point, as the device takes it.</summary>
    public static string Px(float x, float y)
    {
        Vector3 p = Camera.main.WorldToViewportPoint(new Vector3(x, y));
        return FormattableString.Invariant($"{p.x * Screen.width} {p.y * Screen.height}");
    }

    /// <summary>Plays device commands in order.</summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Device.Do(line);
        }
    }

    /// <summary>What the game prints while the device commands play.</summary>
    public static string Printed(params string[] lines)
    {
        TextWriter was = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Do(lines);
        }
        finally
        {
            Console.SetOut(was);
        }
        return printed.ToString();
    }

    /// <summary>The screen's line for the object at the end of that path, or null when it doesn't show.</summary>
    public static string Line(string path)
    {
        return Device.Show().Split('\n').FirstOrDefault(l => l.Contains("/" + path + " "));
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on an empty save folder of its own.
/// </summary>
public static class TestGame
{
    static readonly string save = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    static TestGame()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE", save);
        Program.RegisterScenes();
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

    /// <summary>Plays device commands in order.</summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Device.Do(line);
        }
    }

    /// <summary>The screen's line for the object at the end of that path, or null when it doesn't show.</summary>
    public static string Line(string path)
    {
        return Device.Show().Split('\n').FirstOrDefault(l => l.Contains("/" + path + " "));
    }
}

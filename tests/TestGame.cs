using System;
using System.IO;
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
}

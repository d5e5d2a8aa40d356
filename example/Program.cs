using System;
using System.IO;
using DG.Tweening;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: registers the scene builders, loads the Menu scene (or the one GAME_SCENE names)
/// and plays the device input file.
/// </summary>
public static class Program
{
    public static void RegisterScenes()
    {
        // DOTween's settings asset: tweens run on unscaled time, so hints and drags go on while a
        // tutorial holds the game's time.
        DOTween.defaultTimeScaleIndependent = true;
        SceneManager.Register(Scenes.Menu, MenuScene.Build);
        SceneManager.Register(Scenes.Gameplay, GameplayScene.Build);
        // The comic's pages are art the code doesn't hold: a blank scene.
        SceneManager.Register(Scenes.Comic, () => { });
        SceneManager.Register(Scenes.Exit, Application.Quit);
        SceneManager.Register("TrailBenchmark", TrailBenchmark);
    }

    // The trail benchmark's scene: three trails registered with the TrailMgr, one toggled a frame.
    static void TrailBenchmark()
    {
        GameObject go = new GameObject("TrailMgr");
        go.AddComponent<TrailMgr>();
        go.AddComponent<TestBenchmarkTrail>();
        for (int i = 0; i < 3; i++)
        {
            Trail trail = new GameObject("Trail" + (i + 1)).AddComponent<Trail>();
            trail.transform.position = new Vector3(i * 2f, 0f);
            // TestTrailRegister is internal to the game's assembly; its field as its Reset fills it.
            trail.gameObject.AddComponent(typeof(TrailMgr).Assembly.GetType("TestTrailRegister")).Set("trail", trail);
        }
    }

    public static void Main(string[] args)
    {
        RegisterScenes();
        SceneManager.LoadScene(Environment.GetEnvironmentVariable("GAME_SCENE") ?? Scenes.Menu);
        Engine.Frame();
        if (args.Length > 0)
        {
            Device.Run(File.ReadLines(args[0]));
        }
    }
}

using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: registers the scene builders, loads the Menu scene and plays the device input file.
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
    }

    public static void Main(string[] args)
    {
        RegisterScenes();
        SceneManager.LoadScene(Scenes.Menu);
        Engine.Frame();
        if (args.Length > 0)
        {
            Device.Run(File.ReadLines(args[0]));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ObstacleTests
{
    static void StartLevel(int level)
    {
        TestGame.Start(Scenes.Comic);
        GameplaySceneArgs.Create().Level = level;
        SceneManager.LoadScene(Scenes.Gameplay);
        Engine.Frame();
        Engine.Frame();
    }

    [Fact]
    public void Explore()
    {
        StartLevel(1);
        for (int i = 0; i < 12; i++) {
        Engine.Run(1);
        Console.WriteLine(string.Join("\n", Device.Show().Split('\n').Where(l => l.Contains("Field/Units/Unit(Clone) ") || l.Contains("Obstacle(Clone)/Sprite") || l.Contains("Obstacle(Clone)/Head") || l.Contains("Puff"))));
        }
    }
}

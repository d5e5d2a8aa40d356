using UnityEngine;

/// <summary>
/// Builds the Gameplay scene as the scene file would hold it.
/// </summary>
public static class GameplayScene
{
    public static void Build()
    {
    }
}

using UnityEngine;

/// <summary>
/// Builds the Menu scene as the scene file would hold it.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
    }
}

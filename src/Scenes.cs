/*
 * Names the game's scenes and checks or reloads them through the active scene, so IsLoaded sees
 * only the active one.
 */
using UnityEngine.SceneManagement;

public static class Scenes
{
    public const string Menu = "Menu";
    public const string Gameplay = "Gameplay";
    public const string Comic = "Comic";
    public const string Exit = "Exit";

    public static bool IsLoaded(string name)
    {
        return SceneManager.GetActiveScene().name == name;
    }

    public static void Reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}

using UnityEngine;

/// <summary>
/// Arguments the menu hands to the Gameplay scene; kept across the scene load that carries them.
/// </summary>
public class GameplaySceneArgs : MonoBehaviour
{
    private static GameplaySceneArgs instance;

    public int Level;
    public bool Endless;
    public int ProfileId;

    public static bool Exists
    {
        get { return instance != null; }
    }

    public static GameplaySceneArgs Create()
    {
        DestroyInstance();
        GameObject go = new GameObject("GameplaySceneArgs");
        DontDestroyOnLoad(go);
        instance = go.AddComponent<GameplaySceneArgs>();
        return instance;
    }

    public static GameplaySceneArgs Get()
    {
        return instance;
    }

    public static void DestroyInstance()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = null;
    }
}

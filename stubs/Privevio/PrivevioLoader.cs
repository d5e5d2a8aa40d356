// Stands in for the maker's scene loader.
using UnityEngine.SceneManagement;

public static class PrivevioLoader
{
    // Set when a scene hands back to the map, so the map opens at once.
    public static bool OpenMap;

    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}

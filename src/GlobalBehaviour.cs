using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the cached object, else the first scene object of type T
/// (active or not, even before its Awake ran).
/// </summary>
public class GlobalBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    private bool initDone;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>(true);
            }
            return instance;
        }
    }

    public static bool HasInstance
    {
        get { return Instance != null; }
    }

    protected void InitInstance()
    {
        instance = this as T;
        if (!initDone)
        {
            initDone = true;
            InitSelf();
        }
    }

    protected virtual void InitSelf()
    {
    }
}

using UnityEngine;

/// <summary>
/// Turns its objects on when its screen opens and off when it closes.
/// </summary>
public class SyncEnabled : MonoBehaviour
{
    [SerializeField]
    private GameObject[] objects = new GameObject[0];

    public void OnOpen()
    {
        SetObjectsActive(true);
    }

    public void OnClose()
    {
        SetObjectsActive(false);
    }

    private void SetObjectsActive(bool on)
    {
        foreach (GameObject obj in objects)
        {
            obj.SetActive(on);
        }
    }
}

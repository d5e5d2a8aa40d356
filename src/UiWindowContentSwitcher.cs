/*
 * Swaps the content shown inside a window by key. Setting Key clears the first child's contents
 * and spawns there the prefab that the dictionary maps to the key. Spawned content is bound to the
 * window, and it is unbound before it is removed. Enabling and disabling bind and unbind whatever
 * content is found among the children.
 */
using UnityEngine;

public class UiWindowContentSwitcher : MonoBehaviour
{
    [SerializeField]
    private UiWindow windowRef;

    [SerializeField]
    private PrefabDictionary contents;

    private UiWindowPrefab prefabCurrent;

    private Transform dummy;

    [HideInInspector]
    [SerializeField]
    private string key = string.Empty;

    public string Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
            OnKeyChanged();
        }
    }

    private void OnKeyChanged()
    {
        dummy = GetDummy();
        if (dummy == null)
        {
            return;
        }
        Cleanup();
        Spawn();
    }

    private Transform GetDummy()
    {
        // The container for the content is always the first child.
        dummy = transform.GetChild(0);
        return dummy;
    }

    public void Cleanup()
    {
        if (!dummy)
        {
            dummy = GetDummy();
        }
        if (prefabCurrent)
        {
            prefabCurrent.Unbind(windowRef);
            prefabCurrent = null;
        }
        // Iterates backwards so that the indexes stay valid when DestroyImmediate removes children
        // at once.
        for (int i = dummy.childCount - 1; i >= 0; i--)
        {
            GameObject child = dummy.GetChild(i).gameObject;
            // In play mode Destroy takes effect at the end of the frame; in edit mode Destroy
            // cannot be used, so DestroyImmediate is called.
            if (Application.isPlaying)
            {
                Object.Destroy(child);
            }
            else
            {
                Object.DestroyImmediate(child);
            }
        }
    }

    public void Spawn()
    {
        if (!dummy)
        {
            dummy = GetDummy();
        }
        // An empty key leaves the container empty.
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        GameObject entry = contents.GetEntry(key);
        if (entry == null)
        {
            Debug.LogWarningFormat("Prefab is null for key: {0}", key);
            return;
        }
        GameObject spawned = Object.Instantiate(entry);
        prefabCurrent = spawned.GetComponent<UiWindowPrefab>();
        // A spawned object without a UiWindowPrefab component is removed again and nothing is
        // bound.
        if (prefabCurrent == null)
        {
            Object.Destroy(spawned);
            return;
        }
        prefabCurrent.Bind(windowRef);
        RectTransform rectTransform = prefabCurrent.transform as RectTransform;
        // With worldPositionStays set to false, the prefab keeps its own layout values relative to
        // the container, and its scale is reset to 1.
        rectTransform.SetParent(dummy, worldPositionStays: false);
        rectTransform.localScale = Vector3.one;
    }

    private void OnEnable()
    {
        if (!prefabCurrent)
        {
            prefabCurrent = GetComponentInChildren<UiWindowPrefab>();
        }
        if (prefabCurrent)
        {
            prefabCurrent.Bind(windowRef);
        }
    }

    private void OnDisable()
    {
        if (!prefabCurrent)
        {
            prefabCurrent = GetComponentInChildren<UiWindowPrefab>();
        }
        if (prefabCurrent)
        {
            prefabCurrent.Unbind(windowRef);
        }
    }
}

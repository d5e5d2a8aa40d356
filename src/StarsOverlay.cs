using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stars counter on the map's overlay: one star a won level.
/// </summary>
public class StarsOverlay : MonoBehaviour
{
    [SerializeField]
    private Text labelRef;

    private void OnEnable()
    {
        labelRef.text = GlobalBehaviour<ProfileLoader>.Instance.Active.LevelUnlocked.Value + "/" + LevelMgr.LevelMax;
    }
}

using UnityEngine;

/// <summary>
/// The tutorial's direction arrow.
/// </summary>
public class ArrowDirMgr : MonoBehaviour
{
    public RectTransform rectSelf;
}

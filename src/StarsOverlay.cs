using UnityEngine;

/// <summary>
/// The stars counter on the map's overlay.
/// </summary>
public class StarsOverlay : MonoBehaviour
{
}

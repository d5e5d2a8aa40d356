using UnityEngine;

/// <summary>
/// The map's overlay button that tells of gold waiting in the mines.
/// </summary>
public class UiButtonCollectNotification : MonoBehaviour
{
}

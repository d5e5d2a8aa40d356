using UnityEngine;

/// <summary>
/// A glow behind a button, shown while enabled.
/// </summary>
public class UiGlow : MonoBehaviour
{
}

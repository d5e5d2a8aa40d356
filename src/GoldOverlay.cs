using UnityEngine;

/// <summary>
/// Shows the profile's gold on the menu overlay.
/// </summary>
public class GoldOverlay : MonoBehaviour
{
    public const string Format = "{0:#,0}";
}

using TMPro;
using UnityEngine;

/// <summary>
/// Shows the profile's gold on the menu overlay and follows each change.
/// </summary>
public class GoldOverlay : MonoBehaviour
{
    public const string Format = "{0:#,0}";

    [SerializeField]
    private TextMeshProUGUI labelGold;

    private Profile profile;

    private void OnEnable()
    {
        profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        profile.Gold.OnChanged += Gold_OnChanged;
        Gold_OnChanged(profile.Gold.Value);
    }

    private void OnDisable()
    {
        profile.Gold.OnChanged -= Gold_OnChanged;
    }

    private void Gold_OnChanged(int gold)
    {
        labelGold.text = string.Format(Format, gold);
    }
}

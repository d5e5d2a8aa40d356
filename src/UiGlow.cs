using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A glow behind a button, shown and pulsing while enabled.
/// </summary>
public class UiGlow : MonoBehaviour
{
    [SerializeField]
    private Image glowRef;

    private void OnEnable()
    {
        glowRef.enabled = true;
    }

    private void OnDisable()
    {
        glowRef.enabled = false;
    }

    private void Update()
    {
        glowRef.color = glowRef.color.WithAlpha(0.75f + 0.25f * Mathf.Sin(Time.unscaledTime * 4f));
    }
}

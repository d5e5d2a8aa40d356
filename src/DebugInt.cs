using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An integer picked on the debug screen with a slider.
/// </summary>
public class DebugInt : MonoBehaviour
{
    public Slider SliderRef;

    public int Value
    {
        get { return (int)SliderRef.value; }
        set { SliderRef.value = value; }
    }
}

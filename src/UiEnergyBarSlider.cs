/*
 * Drives an EnergyBar's current value from a Slider, truncating the float to an int. The bar is
 * synced on enable and on every slider change while the component is enabled. Reset, which the
 * editor calls, fills both references from this object and its children.
 */
using UnityEngine;
using UnityEngine.UI;





public class UiEnergyBarSlider : MonoBehaviour
{
    [SerializeField] Slider sliderRef;
    [SerializeField] EnergyBar barRef;


    void OnEnable()
    {
        sliderRef.onValueChanged.AddListener(Slider_OnValueChanged);
        barRef.valueCurrent = (int)sliderRef.value;
    }

    void OnDisable()
    {
        sliderRef.onValueChanged.RemoveListener(Slider_OnValueChanged);
    }

    void Slider_OnValueChanged(float value)
    {
        barRef.valueCurrent = (int)value;
    }

    public void Inspector_OnValueChanged(float value)
    {
    }


    void Reset()
    {
        sliderRef = GetComponent<Slider>();
        barRef = GetComponentInChildren<EnergyBar>();
    }
}

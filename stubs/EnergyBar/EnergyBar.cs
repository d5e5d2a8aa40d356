// Stands in for Energy Bar Toolkit's EnergyBar: a bar showing valueCurrent out of valueMax.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public int valueCurrent = 50;
    public int valueMax = 100;

    // The filled part, 0 to 1.
    public float ValueF
    {
        set { valueCurrent = Mathf.RoundToInt(value * valueMax); }
    }

    public void SetValueCurrent(int valueCurrent)
    {
        this.valueCurrent = valueCurrent;
    }

    public void SetValueMax(int valueMax)
    {
        this.valueMax = valueMax;
    }
}

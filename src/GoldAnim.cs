using System;
using UnityEngine;

/// <summary>
/// Counts earned gold into the profile's gold after a delay, reporting the amount still to come.
/// </summary>
public class GoldAnim : MonoBehaviour
{
    public int Earned;

    public float Delay;

    public event GameEvent<int> OnEarnedChanged;

    public void AnimCoins()
    {
        throw new NotImplementedException();
    }

    public void StopAnim()
    {
        throw new NotImplementedException();
    }
}

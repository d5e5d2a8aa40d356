using System.Collections;
using UnityEngine;

/// <summary>
/// Counts earned gold into the profile's gold after a delay, reporting the amount still to come.
/// </summary>
public class GoldAnim : MonoBehaviour
{
    /// <summary>
    /// Seconds that the count takes, whatever the amount.
    /// </summary>
    private const float Duration = 1f;

    public int Earned;

    public float Delay;

    public event GameEvent<int> OnEarnedChanged;

    private Coroutine anim;

    public void AnimCoins()
    {
        if (anim != null)
        {
            StopCoroutine(anim);
        }
        anim = StartCoroutine(Count());
    }

    /// <summary>
    /// Ends the count at once: the gold still to come goes into the profile.
    /// </summary>
    public void StopAnim()
    {
        if (anim != null)
        {
            StopCoroutine(anim);
            anim = null;
        }
        if (Earned > 0)
        {
            Add(Earned);
        }
    }

    private IEnumerator Count()
    {
        if (OnEarnedChanged != null)
        {
            OnEarnedChanged(Earned);
        }
        yield return new WaitForSecondsUnscaled(Delay);
        int step = Mathf.Max(1, Mathf.RoundToInt(Earned / (Duration * 60f)));
        while (Earned > 0)
        {
            Add(Mathf.Min(step, Earned));
            yield return null;
        }
        anim = null;
    }

    private void Add(int gold)
    {
        Earned -= gold;
        GlobalBehaviour<ProfileLoader>.Instance.Active.Gold.Value += gold;
        if (OnEarnedChanged != null)
        {
            OnEarnedChanged(Earned);
        }
    }
}

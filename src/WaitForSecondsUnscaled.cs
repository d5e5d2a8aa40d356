using UnityEngine;

/// <summary>
/// Waits in unscaled time, so it runs while the game is paused. The wait restarts each time it
/// is yielded again, so one instance can be reused.
/// </summary>
public class WaitForSecondsUnscaled : CustomYieldInstruction
{
    private readonly float seconds;
    private float until = -1f;

    public WaitForSecondsUnscaled(float seconds)
    {
        this.seconds = seconds;
    }

    public override bool keepWaiting
    {
        get
        {
            if (until < 0f)
            {
                until = Time.unscaledTime + seconds;
            }
            if (Time.unscaledTime < until)
            {
                return true;
            }
            until = -1f;
            return false;
        }
    }
}

/// <summary>
/// One gold mine's state.
/// </summary>
public class GoldMine
{
    public int AccumulatedGold;

    /// <summary>
    /// The gold not yet whole.
    /// </summary>
    public float Part;

    public void Gather(float goldPerMinute, float seconds)
    {
        Part += goldPerMinute * seconds / 60f;
        int whole = (int)Part;
        AccumulatedGold += whole;
        Part -= whole;
    }
}

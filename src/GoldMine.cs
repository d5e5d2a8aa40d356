/// <summary>
/// One gold mine's state.
/// </summary>
public class GoldMine
{
    public int AccumulatedGold;

    private float part;

    public void Gather(float goldPerMinute, float seconds)
    {
        part += goldPerMinute * seconds / 60f;
        int whole = (int)part;
        AccumulatedGold += whole;
        part -= whole;
    }
}

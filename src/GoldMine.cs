/// <summary>
/// One gold mine's state.
/// </summary>
public class GoldMine
{
    public int AccumulatedGold;
}

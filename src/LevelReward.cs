/// <summary>
/// A level's reward waiting in the profile to be claimed from the map.
/// </summary>
public class LevelReward
{
    public int Gold;
    public int TrophyId;

    public LevelReward(int gold, int trophyId)
    {
        Gold = gold;
        TrophyId = trophyId;
    }
}

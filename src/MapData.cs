using UnityEngine;

/// <summary>
/// The map's rules: the level index at which each spell is unlocked (its tutorial's level), and
/// for each gold mine the level index whose win opens it and the gold it gathers a minute.
/// </summary>
public class MapData : ScriptableObject
{
    public int FireballLevel;
    public int LightningLevel;
    public int BlizzardLevel;
    public int[] MineLevels;
    public float[] MineRates;

    public bool HigherThanFireball(int level)
    {
        return FireballLevel > level;
    }

    public bool HigherThanLightning(int level)
    {
        return LightningLevel > level;
    }

    public bool HigherThanBlizzard(int level)
    {
        return BlizzardLevel > level;
    }
}

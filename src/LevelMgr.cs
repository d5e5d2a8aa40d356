using UnityEngine;

/// <summary>
/// The level being played and its data (Resources/Levels/Level{n}, n counted from 1).
/// </summary>
public class LevelMgr : GlobalBehaviour<LevelMgr>
{
    public const int LevelMax = 20;

    /// <summary>
    /// The level index last started, -1 before any.
    /// </summary>
    public static int LevelLastPlayed = -1;

    private int level;

    public int Level
    {
        get { return level; }
        set
        {
            level = value;
            LevelLastPlayed = value;
        }
    }

    public LevelData Data
    {
        get { return Resources.Load<LevelData>("Levels/Level" + (level + 1)); }
    }

    public LevelTheme Theme
    {
        get { return Data.Theme; }
    }
}

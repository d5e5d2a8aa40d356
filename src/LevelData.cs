using UnityEngine;

/// <summary>
/// One level: its theme, obstacles, waves and the reward for its first win.
/// </summary>
public class LevelData : ScriptableObject
{
    public LevelTheme Theme;
    public int Obstacles;
    public int Dynamites;
    public int RewardGold;
    public int RewardTrophy = -1;
    public int RewardSpell = -1;
    public WaveData[] Waves;
}

using System;

[Serializable]
public class WaveData
{
    public int EnemyNum;
    public int FriendlyNum;

    /// <summary>
    /// Up to this many friendlies and as many catchers may already stand on the field.
    /// </summary>
    public int FriendlyPrespawnNum;

    /// <summary>
    /// Enemies that get their kind's status effect.
    /// </summary>
    public int ModdedNum;

    /// <summary>
    /// Number of rails used, from 1.
    /// </summary>
    public int RailNum = 1;

    public int EnemySlot0;
    public int EnemySlot1;
    public int EnemySlot2;
    public int EnemySlot3;
    public int FriendSlot0;
    public int FriendSlot1;

    /// <summary>
    /// Empty for none, "Big" for the theme's boss, anything else for a mini boss.
    /// </summary>
    public string BossType;
}

using UnityEngine;

/// <summary>
/// The units and art a level uses.
/// </summary>
public class LevelTheme : ScriptableObject
{
    /// <summary>
    /// Four enemies, weighted by a wave's EnemySlot0 to EnemySlot3.
    /// </summary>
    public UnitStats[] StatsEnemy;
    public UnitStats[] StatsFriendly;
    public UnitStats StatsBoss;
    public UnitStats StatsCatcher;

    public Sprite[] ObstaclesNormal;
    public Sprite[] ObstaclesDestroyed;
    public Sprite[] DynamiteNormal;
    public Sprite[] DynamiteDestroyed;
    public Sprite Shadow;
}

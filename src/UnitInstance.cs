using System;

/// <summary>
/// One unit of a generated wave: what it is, where and when it spawns.
/// </summary>
public class UnitInstance
{
    public UnitStats StatsRef;
    public int Rail;
    public int Tick;
    public Type[] EffectTypes;
    public EUnitType UnitType;
    public float BonusHealth;
    public bool Friendly;

    public UnitInstance(UnitStats stats, int rail, int tick, Type[] effects, EUnitType unitType, float bonusHealth)
    {
        StatsRef = stats;
        Rail = rail;
        Tick = tick;
        EffectTypes = effects;
        UnitType = unitType;
        BonusHealth = bonusHealth;
    }
}

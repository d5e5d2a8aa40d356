/*
 * Spell ids, the level range and charge counts, with the stats asset of each spell.
 */
using UnityEngine;

public class SpellBook : ScriptableObject
{
    public const int FireballId = 0;
    public const int LightningId = 1;
    public const int BlizzardId = 2;
    public const int Count = 3;

    /// <summary>
    /// Levels run from 0 to LvlMax - 1.
    /// </summary>
    public const int LvlMax = 5;
    public const int BonusChargesPerLevel = 3;
    private const int BaseCharges = 10;

    public SpellStats[] Spells;

    public static int CalcMaxCharges(int level)
    {
        // Level 2 gives 10 + 2 * 3 = 16 charges.
        return BaseCharges + level * BonusChargesPerLevel;
    }
}

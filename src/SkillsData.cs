using System.Globalization;
using UnityEngine;

/// <summary>
/// Value and upgrade cost of every skill at each level, and the price of a spell charge.
/// </summary>
public class SkillsData : ScriptableObject
{
    public enum ESkill
    {
        ShieldHp,
        ObstaclesHp,
        AttackFireballDamage,
        AttackFireballCrit,
        AttackLightningDamage,
        AttackLightningCrit,
        AttackBlizzardDamage,
        AttackBlizzardCrit,
        SpellFireballDamage,
        SpellFireballStat,
        SpellLightningDamage,
        SpellLightningStat,
        SpellBlizzardDamage,
        SpellBlizzardStat,
        COUNT
    }

    public const int MaxSkillLevel = SpellBook.LvlMax - 1;

    /// <summary>
    /// SpellBook.LvlMax entries per skill in ESkill order: the value at each level, and the
    /// price of the upgrade from that level.
    /// </summary>
    public float[] Values;
    public int[] Costs;

    /// <summary>
    /// SpellBook.LvlMax entries per spell: the price of one charge at each spell level.
    /// </summary>
    public int[] ChargeCosts;

    public static ESkill GetAttackDamageId(int spellId)
    {
        return ESkill.AttackFireballDamage + 2 * spellId;
    }

    public static ESkill GetAttackCritId(int spellId)
    {
        return ESkill.AttackFireballCrit + 2 * spellId;
    }

    public static ESkill GetSpellDamageId(int spellId)
    {
        return ESkill.SpellFireballDamage + 2 * spellId;
    }

    public static ESkill GetSpellStatId(int spellId)
    {
        return ESkill.SpellFireballStat + 2 * spellId;
    }

    public float GetValue(ESkill skill, int level)
    {
        return Values[Index((int)skill, level)];
    }

    /// <summary>
    /// The value one level up; at the top level the same value.
    /// </summary>
    public float GetValueNext(ESkill skill, int level)
    {
        return GetValue(skill, level + 1);
    }

    public int GetCost(ESkill skill, int level)
    {
        return Costs[Index((int)skill, level)];
    }

    public int GetCostCharge(int spellId, int level)
    {
        return ChargeCosts[Index(spellId, level)];
    }

    /// <summary>
    /// A gain with its sign, e.g. "+5"; percent shows a fraction as "+3%".
    /// </summary>
    public static string FormatUpgradeNum(float value, bool percent = false)
    {
        string text = (percent ? value * 100f : value).ToString("+0.#;-0.#;0", CultureInfo.InvariantCulture);
        return percent ? text + "%" : text;
    }

    public static string FormatPercent(float value)
    {
        return (value * 100f).ToString("0.#", CultureInfo.InvariantCulture) + "%";
    }

    private static int Index(int row, int level)
    {
        return row * SpellBook.LvlMax + Mathf.Clamp(level, 0, MaxSkillLevel);
    }
}

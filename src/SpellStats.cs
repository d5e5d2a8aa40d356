using UnityEngine;

/// <summary>
/// One spell's names, icons, stat texts and how its cursor aims.
/// </summary>
public class SpellStats : ScriptableObject
{
    public string NameVisible;
    public string AttackName;
    public Sprite Icon;
    public Sprite IconStaff;

    /// <summary>
    /// {0} damage, {1} stat; the Next form adds {1} damage gain, {2} stat, {3} stat gain and
    /// {4} bonus charges.
    /// </summary>
    public string StatsFormat;
    public string StatsFormatNext;

    /// <summary>
    /// Placeable spells are cast at the cursor, the rest over the whole field.
    /// </summary>
    public bool Placeable;
    public bool SelectRail;
    public bool SelectColumn;
    public bool RoundToRails;
    public bool RoundToColumns;
}

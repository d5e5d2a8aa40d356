using UnityEngine;

public class UnitStats : ScriptableObject
{
    public float Health;

    /// <summary>
    /// Fraction of damage taken away (half of it for spells and explosions).
    /// </summary>
    public float Endurance;

    /// <summary>
    /// Gold for a kill.
    /// </summary>
    public int Points;

    /// <summary>
    /// Layer masks of what stops the unit and what it attacks in front of it.
    /// </summary>
    public int MaskStop;
    public int MaskAttack;

    public int Layer;

    /// <summary>
    /// The status effect a modded unit of this kind gets; null for none.
    /// </summary>
    public ClassTypeReference StatusType;
}

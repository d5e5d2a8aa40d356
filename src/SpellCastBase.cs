using UnityEngine;

/// <summary>
/// Casts one spell at a world position (Vector3.zero for spells that aren't placed).
/// </summary>
public abstract class SpellCastBase : MonoBehaviour {
    public abstract void Cast(Vector3 pos, float power);

    /// <summary>
    /// The spell's Damage, or with stat its stat, at its level in the active profile, as the shop
    /// shows them.
    /// </summary>
    protected static float SpellValue(int spellId, bool stat) {
        ProfileLoader loader = GlobalBehaviour<ProfileLoader>.Instance;
        SkillsData.ESkill skill = stat ? SkillsData.GetSpellStatId(spellId) : SkillsData.GetSpellDamageId(spellId);
        return loader.SkillDataRef.GetValue(skill, loader.Active.SpellLevels[spellId].Value);
    }
}

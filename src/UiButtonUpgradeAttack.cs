/*
 * Upgrade button for a spell's basic attack. Setting SpellId shows the staff icon and attack name,
 * moves the level listener from the old spell to the new one, and enables the button only when the
 * spell is unlocked. It then paints at once through BasicAttack_OnLevelChanged, which updates the
 * badge, frame, max-level state and the damage and critical text. With ShowUpgradeStats set, that
 * handler does its work only once, until OnDisable clears onceDone.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;





public class UiButtonUpgradeAttack : UiButtonUpgrade
{
    public static readonly string FormatCurrent = "<nobr>Damage: {0}</nobr> <nobr>Critical: {1}</nobr>";
    public static readonly string FormatUpgrade = "<nobr>Damage: {0} {1}</nobr>\n<nobr>Critical: {2} {3}</nobr>";
    private bool onceDone;


    /// <summary>
    /// The level listener is removed here, before base.OnDisable sets profile to null.
    /// </summary>
    protected override void OnDisable()
    {
        if (spellId >= 0 && spellId < SpellBook.Count)
        {
            profile.BasicAttackLevels[spellId].OnChanged -= BasicAttack_OnLevelChanged;
        }
        onceDone = false;
        base.OnDisable();
    }

    protected override void OnSpellIdChanged()
    {
        SpellBook spells = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef;
        SpellStats spell = spells.Spells[SpellId];

        IconRef.sprite = spell.IconStaff;

        // These range checks stop the initial -1, or any out-of-range id, from indexing the level
        // list.
        if (spellIdOld >= 0 && spellIdOld < SpellBook.Count)
        {
            profile.BasicAttackLevels[spellIdOld].OnChanged -= BasicAttack_OnLevelChanged;
        }

        if (spellId >= 0 && spellId < SpellBook.Count)
        {
            profile.BasicAttackLevels[SpellId].OnChanged += BasicAttack_OnLevelChanged;
        }

        if (ButtonUpgradeRef != null)
        {
            ButtonUpgradeRef.interactable = profile.SpellsUnlocked[SpellId].Value;
        }
        int lvl = profile.BasicAttackLevels[SpellId].Value;

        LabelNameRef.text = spell.AttackName;
        LabelButtonUpgradeRef.text = "Upgrade";

        BasicAttack_OnLevelChanged(lvl);
    }


    private void BasicAttack_OnLevelChanged(int lvl)
    {
        if (ShowUpgradeStats && onceDone) return;
        onceDone = true;

        if (LevelRef != null)
        {
            LevelRef.sprite = Level2Roman[GetSpriteId(lvl)];
        }

        if (TweenLevelUp != null)
        {
            TweenLevelUp.enabled = true;
        }

        // Only a button that is still interactable gets switched to Max Level. The test is lvl + 1
        // >= LvlMax, so with a LvlMax of 5 the label appears at level 4.
        if (ButtonUpgradeRef != null && ButtonUpgradeRef.interactable && (lvl + 1) >= SpellBook.LvlMax)
        {
            ButtonUpgradeRef.interactable = false;
            LabelButtonUpgradeRef.text = "Max Level";
        }
        FrameRef.sprite = Level2Frame[GetSpriteId(lvl)];

        SkillsData data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;

        var damageId = SkillsData.GetAttackDamageId(SpellId);
        var critId = SkillsData.GetAttackCritId(SpellId);

        // The upgrade view shows the current values plus the gain to the next level. The damage
        // gain is scaled by VisualMultiplier; the critical gain is passed unscaled to
        // FormatUpgradeNum with the extra flag.
        if (ShowUpgradeStats)
        {
            // Each gain is the next-level value minus the current one. For example, 0.25 now and
            // 0.3 next shows damage 25 with a gain of 5.
            var dmgNext = data.GetValueNext(damageId, lvl) - data.GetValue(damageId, lvl);
            var critNext = data.GetValueNext(critId, lvl) - data.GetValue(critId, lvl);

            LabelDescriptionRef.text = string.Format(FormatUpgrade,
                data.GetValue(damageId, lvl) * VisualMultiplier,
                SkillsData.FormatUpgradeNum(dmgNext * VisualMultiplier),
                SkillsData.FormatPercent(data.GetValue(critId, lvl)),
                SkillsData.FormatUpgradeNum(critNext, true));
        }
        else
        {

            LabelDescriptionRef.text = string.Format(FormatCurrent,
                data.GetValue(damageId, lvl) * VisualMultiplier,
                SkillsData.FormatPercent(data.GetValue(critId, lvl)));
        }


        // The GameObject is activated before Play, so the effect still shows if it was left
        // inactive.
        if (ParticlesFrame != null)
        {
            ParticlesFrame.gameObject.SetActive(true);
            ParticlesFrame.Play();
        }
    }
}

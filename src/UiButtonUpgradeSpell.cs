/*
 * Upgrade button for a spell itself. It works like the basic-attack button but reads
 * profile.SpellLevels and uses the spell's own icon, visible name and stat formats. Setting
 * SpellId moves the level listener from the previous spell to the new one, enables the button only
 * when the spell is unlocked, and paints at once through Spell_OnLevelChanged. The description is
 * filled into the spell's StatsFormat or StatsFormatNext, which decide which of the supplied
 * values appear.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;





public class UiButtonUpgradeSpell : UiButtonUpgrade
{
    private bool onceDone;


    /// <summary>
    /// The listener is removed while profile is still set, before base.OnDisable clears it.
    /// </summary>
    protected override void OnDisable()
    {
        if (spellId >= 0 && spellId < SpellBook.Count)
        {
            profile.SpellLevels[spellId].OnChanged -= Spell_OnLevelChanged;
        }
        onceDone = false;
        base.OnDisable();
    }


    protected override void OnSpellIdChanged()
    {
        SpellBook spells = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef;
        SpellStats spell = spells.Spells[SpellId];

        IconRef.sprite = spell.Icon;

        if (spellIdOld >= 0 && spellIdOld < SpellBook.Count)
        {
            profile.SpellLevels[spellIdOld].OnChanged -= Spell_OnLevelChanged;
        }

        if (spellId >= 0 && spellId < SpellBook.Count)
        {
            profile.SpellLevels[SpellId].OnChanged += Spell_OnLevelChanged;
        }

        if (ButtonUpgradeRef != null)
        {
            ButtonUpgradeRef.interactable = profile.SpellsUnlocked[SpellId].Value;
        }
        int lvl = profile.SpellLevels[SpellId].Value;

        LabelNameRef.text = spell.NameVisible;
        LabelButtonUpgradeRef.text = "Upgrade";

        Spell_OnLevelChanged(lvl);
    }

    void Spell_OnLevelChanged(int lvl)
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

        // This check reads the stored level rather than lvl, with the same threshold, level + 1 >=
        // LvlMax.
        if (ButtonUpgradeRef != null && ButtonUpgradeRef.interactable && (profile.SpellLevels[SpellId].Value + 1) >= SpellBook.LvlMax)
        {
            ButtonUpgradeRef.interactable = false;
            LabelButtonUpgradeRef.text = "Max Level";
        }
        FrameRef.sprite = Level2Frame[GetSpriteId(lvl)];

        SpellBook spells = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef;
        SpellStats spell = spells.Spells[SpellId];

        SkillsData data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;

        var damageId = SkillsData.GetSpellDamageId(SpellId);
        // The second stat is shown unscaled, unlike damage.
        var statId = SkillsData.GetSpellStatId(SpellId);

        if (ShowUpgradeStats)
        {
            var dmgNext = data.GetValueNext(damageId, lvl) - data.GetValue(damageId, lvl);
            var statNext = data.GetValueNext(statId, lvl) - data.GetValue(statId, lvl);

            // The arguments are {0} scaled damage, {1} damage gain, {2} the stat, {3} the stat
            // gain and {4} the bonus charges per level.
            LabelDescriptionRef.text = string.Format(spell.StatsFormatNext,
                data.GetValue(damageId, lvl) * VisualMultiplier,
                SkillsData.FormatUpgradeNum(dmgNext * VisualMultiplier),
                data.GetValue(statId, lvl),
                SkillsData.FormatUpgradeNum(statNext),
                SkillsData.FormatUpgradeNum(SpellBook.BonusChargesPerLevel));

        }
        else
        {

            LabelDescriptionRef.text = string.Format(spell.StatsFormat,
                data.GetValue(damageId, lvl) * VisualMultiplier,
                data.GetValue(statId, lvl));
        }

        if (ParticlesFrame != null)
        {
            ParticlesFrame.gameObject.SetActive(true);
            ParticlesFrame.Play();
        }
    }
}

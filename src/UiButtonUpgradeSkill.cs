/*
 * Upgrade button for a profile skill chosen through SkillIdEx. Only ShieldHp and ObstaclesHp have
 * a level and an icon; any other value logs an error and yields null. Setting the skill, or
 * setting SpellId, hooks SkillLevel_OnChanged to that skill's observable level and repaints the
 * icon, badge, frame, button state and HP text. SkillId COUNT means no skill; OnDisable unhooks
 * the listener, resets to COUNT when ResetSkillId is set, and clears onceDone before the base
 * drops the profile.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;





class UiButtonUpgradeSkill : UiButtonUpgrade
{
    public static readonly string FormatSkill = "<nobr>HP: {0}</nobr>";
    public static readonly string FormatSkillNext = "<nobr>HP: {0} {1}</nobr>";

    /// <summary>
    /// When set, OnDisable forgets the chosen skill, so the next enable starts with none.
    /// </summary>
    [SerializeField] bool ResetSkillId;


    bool onceDone;
    /// <summary>
    /// COUNT is the value used for "no skill chosen".
    /// </summary>
    [SerializeField] SkillsData.ESkill SkillId = SkillsData.ESkill.COUNT;


    /// <summary>
    /// Returns whatever text the name label holds; this class never writes that label.
    /// </summary>
    public string Name
    {
        get { return LabelNameRef.text; }
    }

    public SkillsData.ESkill SkillIdEx
    {
        get { return SkillId; }
        set
        {
            SkillId = value;
            OnSkillIdChanged();
        }
    }


    /// <summary>
    /// Looked up again on every access from the current profile. It is null while the component is
    /// disabled, because profile is cleared then, and for an unhandled skill.
    /// </summary>
    private ObservableI32 SkillLevel
    {
        get { return GetSkillLevel(profile, SkillId); }
    }


    public static ObservableI32 GetSkillLevel(Profile profile, SkillsData.ESkill skillId)
    {
        if (profile == null)
        {
            return null;
        }

        switch (skillId)
        {
            case SkillsData.ESkill.ShieldHp:
                return profile.ShieldLevel;
            case SkillsData.ESkill.ObstaclesHp:
                return profile.ObstaclesLevel;
            default:
                Debug.LogErrorFormat("Not implemented: {0}", skillId);
                return null;
        }
    }

    /// <summary>
    /// Index 0 holds the ShieldHp icon and index 1 the ObstaclesHp icon.
    /// </summary>
    [SerializeField] Sprite[] skillIcons;

    Sprite GetSkillIcon(SkillsData.ESkill skillId)
    {
        switch (skillId)
        {
            case SkillsData.ESkill.ShieldHp:
                return skillIcons[0];
            case SkillsData.ESkill.ObstaclesHp:
                return skillIcons[1];
            default:
                Debug.LogErrorFormat("Not implemented: {0}", skillId);
                return null;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        // Runs before base.OnDisable so profile is still set; with no skill chosen there is no
        // level to leave.
        if (SkillId != SkillsData.ESkill.COUNT)
        {
            SkillLevel.OnChanged -= SkillLevel_OnChanged;
        }
        if (ResetSkillId)
        {
            SkillId = SkillsData.ESkill.COUNT;
        }
        onceDone = false;
        base.OnDisable();
    }

    protected override void OnSpellIdChanged()
    {
        base.OnSpellIdChanged();

        OnSkillIdChanged();
    }

    public void OnSkillIdChanged()
    {
        // Removing the handler before adding it leaves exactly one subscription when the same
        // skill is set again.
        SkillLevel.OnChanged -= SkillLevel_OnChanged;
        SkillLevel.OnChanged += SkillLevel_OnChanged;
        int lvl = SkillLevel.Value;

        IconRef.sprite = GetSkillIcon(SkillId);

        // A newly set skill is painted even after the first paint, which ShowUpgradeStats keeps.
        onceDone = false;
        SkillLevel_OnChanged(lvl);
    }


    void SkillLevel_OnChanged(int lvl)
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

        // Unlike the spell buttons, this sets the button state in both directions and reads the
        // live level rather than lvl. Max Level shows once the level reaches
        // SkillsData.MaxSkillLevel, because Value + 1 must exceed it.
        if (SkillLevel.Value + 1 > SkillsData.MaxSkillLevel)
        {
            ButtonUpgradeRef.interactable = false;
            LabelButtonUpgradeRef.text = "Max Level";
        }
        else
        {
            ButtonUpgradeRef.interactable = true;
            LabelButtonUpgradeRef.text = "Upgrade";
        }
        FrameRef.sprite = Level2Frame[GetSpriteId(lvl)];

        SkillsData data = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;

        if (ShowUpgradeStats)
        {
            // The gain is scaled like the current value. For example, 2.0 now and 2.5 next shows
            // HP 200 with a gain of 50.
            var dmgNext = data.GetValueNext(SkillId, lvl) - data.GetValue(SkillId, lvl);

            LabelDescriptionRef.text = string.Format(FormatSkillNext,
                data.GetValue(SkillId, lvl) * VisualMultiplier,
                SkillsData.FormatUpgradeNum(dmgNext * VisualMultiplier));

        }
        else
        {

            LabelDescriptionRef.text = string.Format(FormatSkill,
                data.GetValue(SkillId, lvl) * VisualMultiplier);
        }


        if (ParticlesFrame != null)
        {
            ParticlesFrame.gameObject.SetActive(true);
            ParticlesFrame.Play();
        }
    }
}

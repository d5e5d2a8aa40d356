/*
 * Base behaviour for an upgrade button that shows an icon, a frame and a level badge, and raises
 * OnUpgradeClicked when its optional button is clicked. On enable it takes the active profile from
 * ProfileLoader and hooks the button. On disable it unhooks the button and drops the profile, so
 * subclasses can read profile only while enabled. Setting SpellId stores the previous id before it
 * calls the OnSpellIdChanged hook, which lets subclasses move their level listeners from the old
 * spell to the new one.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;





public class UiButtonUpgrade : MonoBehaviour
{
    /// <summary>
    /// Subclasses multiply stored values by this before display, so a stored 0.25 is shown as 25.
    /// </summary>
    protected const float VisualMultiplier = 100;
    public event GameEvent OnUpgradeClicked;


    [SerializeField] protected bool ShowUpgradeStats;
    [SerializeField] protected Image IconRef = null;
    [SerializeField] protected Image FrameRef = null;
    [SerializeField] protected ParticleSystem ParticlesFrame = null;

    [Header("Optional")]
    [SerializeField] protected Image LevelRef = null;
    [SerializeField] protected Button ButtonUpgradeRef = null;
    [SerializeField] protected TweenScaleCurve TweenLevelUp = null;
    [SerializeField] protected TextMeshProUGUI LabelButtonUpgradeRef = null;
    [SerializeField] protected TextMeshProUGUI LabelNameRef = null;
    [SerializeField] protected TextMeshProUGUI LabelDescriptionRef = null;
    [SerializeField] protected bool NextLevel;

    /// <summary>
    /// Only indices 0 to 5 are ever read, because these arrays are indexed through GetSpriteId.
    /// </summary>
    [SerializeField] protected Sprite[] Level2Roman = new Sprite[6];
    [SerializeField] protected Sprite[] Level2Frame = new Sprite[6];


    protected Profile profile;

    protected int spellId = -1;
    protected int spellIdOld = -1;
    public int SpellId
    {
        get { return spellId; }
        set
        {
            spellIdOld = spellId;
            spellId = value;
            OnSpellIdChanged();
        }
    }


    protected virtual void OnSpellIdChanged()
    {
    }

    protected virtual void OnEnable()
    {
        profile = GlobalBehaviour<ProfileLoader>.Instance.Active;

        if (ButtonUpgradeRef != null)
        {
            ButtonUpgradeRef.onClick.AddListener(Button_OnClicked);
        }
    }

    protected virtual void OnDisable()
    {
        if (ButtonUpgradeRef != null)
        {
            ButtonUpgradeRef.onClick.RemoveListener(Button_OnClicked);
        }
        profile = null;
    }

    private void Button_OnClicked()
    {
        if (OnUpgradeClicked != null)
        {
            OnUpgradeClicked();
        }
    }

    /// <summary>
    /// Adds one to the level, and one more when NextLevel is set; anything above 5 or below 0 falls
    /// back to 0. For example, level 3 with NextLevel gives 5, while level 4 with NextLevel gives 6
    /// and so becomes 0.
    /// </summary>
    protected int GetSpriteId(int lvl)
    {
        lvl++;
        if (NextLevel)
        {
            lvl++;
        }

        if (lvl > 5) return 0;
        if (lvl < 0) return 0;
        return lvl;
    }

}

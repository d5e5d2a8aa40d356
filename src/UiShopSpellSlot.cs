/*
 * Shows one spell in the shop: name, icon, level frame, charge bar, price and a buy button. On
 * enable it subscribes to the active profile's charge and level values for SpellId and pushes
 * their current values through the handlers; on disable it unsubscribes. OnLevelChanged decides
 * whether the slot can be bought and attaches the click handler. A click checks gold and the
 * charge cap before spending gold and saving the profile.
 */
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UiShopSpellSlot : UiWidget
{
    [SerializeField]
    [Header("Refs")]
    private TextMeshProUGUI LabelName;

    [SerializeField]
    private TextMeshProUGUI LabelPrice;

    [SerializeField]
    private TextMeshProUGUI LabelCharges;

    [SerializeField]
    private CanvasGroup GroupRef;

    [SerializeField]
    private Button ButtonBuy;

    [SerializeField]
    private EnergyBar BarCharges;

    [SerializeField]
    private Image GoldIcon;

    [SerializeField]
    private Image SpellIcon;

    [SerializeField]
    private Image SpellFrame;

    [SerializeField]
    private ParticleSystem ParticlesFrame;

    [SerializeField]
    private Image LockIcon;

    /// <summary>
    /// Indexes the profile's per-spell lists and the spell book, so it must be a valid spell index
    /// before OnEnable runs.
    /// </summary>
    [SerializeField]
    private int SpellId = -1;

    /// <summary>
    /// Indexed through GetId, which returns 0 to 5, so six sprites are needed; index 0 also serves
    /// maxed and locked spells.
    /// </summary>
    [SerializeField]
    private Sprite[] Level2Frame = new Sprite[6];

    private Profile profile;

    /// <summary>
    /// True only during OnEnable's first level push, so that push sends no level-up analytics
    /// event.
    /// </summary>
    private bool refreshing;

    [SerializeField]
    [SoundGroup]
    private string SndBought = "[None]";

    [SoundGroup]
    [SerializeField]
    private string SndError = "[None]";

    /// <summary>
    /// Level 0 needs 50, and each level adds 25: level 2 gives 50 + 2 * 25 = 100.
    /// </summary>
    private int XpToLevel => 50 + profile.SpellLevels[SpellId].Value * 25;

    private int ChargesMax => SpellBook.CalcMaxCharges(profile.SpellLevels[SpellId].Value);

    /// <summary>
    /// Unsubscribes from the old id's values before switching, so no handlers stay attached to the
    /// previous spell, then subscribes to the new one. A slot that is not enabled holds no handlers
    /// yet: its OnEnable subscribes to the new id.
    /// </summary>
    public void ChangeSpell(int newId)
    {
        if (!isActiveAndEnabled)
        {
            SpellId = newId;
            return;
        }
        OnDisable();
        SpellId = newId;
        OnEnable();
    }

    private void OnEnable()
    {
        // The profile is kept so that OnDisable unsubscribes from the same values it subscribed to
        // here.
        profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        profile.SpellCharges[SpellId].OnChanged += OnChargesChanged;
        profile.SpellLevels[SpellId].OnChanged += OnLevelChanged;
        SpellStats spellStats = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[SpellId];
        if (LabelName != null)
        {
            LabelName.text = spellStats.NameVisible;
        }
        if (SpellIcon != null)
        {
            SpellIcon.sprite = spellStats.Icon;
        }
        // Pushes the current values through the handlers once, so the slot is correct before any
        // change fires; this first push is no level-up.
        OnChargesChanged(profile.SpellCharges[SpellId].Value);
        refreshing = true;
        OnLevelChanged(profile.SpellLevels[SpellId].Value);
        refreshing = false;
    }

    private void OnDisable()
    {
        // OnLevelChanged attaches this listener; removing it here leaves no click handler while
        // the slot is disabled.
        ButtonBuy.onClick.RemoveListener(ButtonBuy_Clicked);
        profile.SpellCharges[SpellId].OnChanged -= OnChargesChanged;
        profile.SpellLevels[SpellId].OnChanged -= OnLevelChanged;
        if (LockIcon)
        {
            LockIcon.gameObject.SetActive(false);
        }
    }

    private void ButtonBuy_Clicked()
    {
        // Gold is checked before the charge cap, so a click with too little gold reports that
        // first, even on a full slot.
        int cost = GetCost(SpellId);
        if (profile.Gold.Value < cost)
        {
            MasterAudio.PlaySound(SndError);
            Shop.NotEnoughGold();
            return;
        }
        if (profile.SpellCharges[SpellId].Value >= ChargesMax)
        {
            MasterAudio.PlaySound(SndError);
            return;
        }
        // Both values change before the single save.
        profile.SpellCharges[SpellId].Value++;
        profile.Gold.Value -= cost;
        PlayerStats.SpellBought(SpellId);
        MasterAudio.PlaySound(SndBought);
        profile.Save();
    }

    /// <summary>
    /// Prefers the current level from LevelMgr, then the highest unlocked level of the active
    /// profile, and returns -1 when neither exists.
    /// </summary>
    private int GetWorldLevel()
    {
        if (GlobalBehaviour<LevelMgr>.HasInstance)
        {
            return GlobalBehaviour<LevelMgr>.Instance.Level;
        }
        if (GlobalBehaviour<ProfileLoader>.HasInstance && GlobalBehaviour<ProfileLoader>.Instance.Active != null)
        {
            return GlobalBehaviour<ProfileLoader>.Instance.Active.LevelUnlocked.Value;
        }
        return -1;
    }

    /// <summary>
    /// The price depends on the spell's current level, so it is read again whenever the level
    /// changes.
    /// </summary>
    public int GetCost(int spellId)
    {
        int level = profile.SpellLevels[spellId].Value;
        return GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef.GetCostCharge(spellId, level);
    }

    public void OnChargesChanged(int charges)
    {
        // A locked spell always shows zero charges, whatever the profile stores.
        if (!profile.SpellsUnlocked[SpellId].Value)
        {
            charges = 0;
        }
        BarCharges.SetValueMax(ChargesMax);
        BarCharges.SetValueCurrent(charges);
        LabelCharges.text = $"{charges} / {ChargesMax}";
    }

    /// <summary>
    /// Shifts the level up by one and sends anything out of range to 0: -1 gives 0, 0 gives 1, 4
    /// gives 5, and 5 gives 0.
    /// </summary>
    private int GetId(int lvl)
    {
        lvl++;
        if (lvl > 5)
        {
            return 0;
        }
        if (lvl < 0)
        {
            return 0;
        }
        return lvl;
    }

    private void OnLevelChanged(int lvl)
    {
        // A level at or above the maximum becomes -1, which makes the slot unbuyable and, through
        // GetId, selects frame 0.
        if (lvl >= SpellBook.LvlMax)
        {
            lvl = -1;
        }
        if (SpellFrame != null)
        {
            SpellFrame.sprite = Level2Frame[GetId(lvl)];
        }
        bool buyable = lvl >= 0;
        bool locked = !profile.SpellsUnlocked[SpellId].Value;
        // The charge display is redrawn here because ChargesMax depends on the level.
        OnChargesChanged(profile.SpellCharges[SpellId].Value);
        // Removing before a possible re-add keeps the click listener attached at most once.
        ButtonBuy.onClick.RemoveListener(ButtonBuy_Clicked);
        if (!refreshing)
        {
            PrivevioAnalytics.SendSpellLevelUp(GetWorldLevel(), SpellId);
        }
        if (ParticlesFrame)
        {
            ParticlesFrame.gameObject.SetActive(true);
            ParticlesFrame.Play();
        }
        if (buyable && !locked)
        {
            ButtonBuy.onClick.AddListener(ButtonBuy_Clicked);
            LabelPrice.text = GetCost(SpellId).ToString();
            GroupRef.interactable = true;
            LabelCharges.enabled = true;
            LabelPrice.enabled = true;
            GoldIcon.enabled = true;
        }
        else
        {
            // The bar is zeroed and the price hidden for any slot that cannot be bought; a locked
            // spell also gets frame 0, a hidden charge label and the lock icon.
            BarCharges.valueCurrent = 0;
            GroupRef.interactable = false;
            LabelPrice.enabled = false;
            GoldIcon.enabled = false;
            if (locked)
            {
                if (SpellFrame != null)
                {
                    SpellFrame.sprite = Level2Frame[0];
                }
                LabelCharges.enabled = false;
                if (LockIcon)
                {
                    LockIcon.gameObject.SetActive(true);
                }
            }
        }
    }
}

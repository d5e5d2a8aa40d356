using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One spell on the HUD; its charges live in the profile. Pressed with charges it drags the spell
/// out (DragCursor and the spell cursor) and lifting the finger casts; without charges it opens
/// the shop. A locked or disabled slot does nothing.
/// </summary>
public class SpellSlot : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
    public SpellStats Spell;
    public int SpellId;

    [SerializeField]
    private Image IconRef;
    [SerializeField]
    private Text LabelCharges;
    [SerializeField]
    private Image CooldownRef;
    [SerializeField]
    private GameObject LockRef;
    [SerializeField]
    private float CooldownTime = 3f;

    private float cooldownLeft;
    private bool locked;
    private bool dragging;
    private int charges;
    private ObservableI32 chargesRef;

    // A locked or disabled slot has none to give, so no gesture picks or casts its spell.
    public bool ChargesLeft {
        get { return !locked && GlobalBehaviour<ProfileLoader>.Instance.Active.SpellCharges[SpellId].Value > 0; }
    }

    public bool IsOnCooldown {
        get { return cooldownLeft > 0f; }
    }

    // Kept while the HUD is closed (the shop), so charges bought there pop up too.
    private void Awake() {
        chargesRef = GlobalBehaviour<ProfileLoader>.Instance.Active.SpellCharges[SpellId];
        chargesRef.OnChanged += Charges_OnChanged;
        charges = chargesRef.Value;
        LabelCharges.text = charges.ToString();
    }

    private void OnDestroy() {
        chargesRef.OnChanged -= Charges_OnChanged;
    }

    private void Start() {
        if (Spell != null) {
            IconRef.sprite = Spell.Icon;
        }
        if (!GlobalBehaviour<ProfileLoader>.Instance.Active.SpellsUnlocked[SpellId].Value) {
            GlobalBehaviour<PlayerSpells>.Instance.LockSlot(SpellId);
        }
    }

    private void Update() {
        if (cooldownLeft > 0f) {
            cooldownLeft -= Time.deltaTime;
        }
        CooldownRef.enabled = cooldownLeft > 0f;
        CooldownRef.fillAmount = cooldownLeft / CooldownTime;
    }

    // Charges gained during play pop up as +N.
    private void Charges_OnChanged(int value) {
        if (value > charges) {
            GlobalBehaviour<NotificationMgr>.Instance.Spawn(SpellId, value - charges);
        }
        charges = value;
        LabelCharges.text = charges.ToString();
    }

    public void LockedChanged(bool locked) {
        this.locked = locked;
        LockRef.SetActive(locked);
        IconRef.enabled = Spell != null;
    }

    public void Cooldown() {
        cooldownLeft = CooldownTime;
        GlobalBehaviour<PlayerSpells>.Instance.SpellCooldown(SpellId, CooldownTime);
    }

    public void OnPointerDown(PointerEventData eventData) {
        var spells = GlobalBehaviour<PlayerSpells>.Instance;
        if (locked || Spell == null || spells.IsCasting || !GlobalBehaviour<PlayerState>.Instance.SpellsAllowed) {
            return;
        }
        if (!ChargesLeft) {
            var screens = GlobalBehaviour<ScreenMgrGame>.Instance;
            if (!screens.IsOpened(screens.ScrShop)) {
                screens.Push(screens.ScrShop);
            }
            return;
        }
        dragging = true;
        spells.ShowCursor(SpellId);
        spells.DragCursor.Show(Spell.Icon, eventData.position);
    }

    public void OnDrag(PointerEventData eventData) {
        if (dragging) {
            GlobalBehaviour<PlayerSpells>.Instance.DragCursor.Move(eventData.position);
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (!dragging) {
            return;
        }
        dragging = false;
        var spells = GlobalBehaviour<PlayerSpells>.Instance;
        spells.DragCursor.Hide();
        // The cursor is gone if the game ended meanwhile.
        if (spells.IsCasting && spells.SpellCursorCorrect) {
            spells.CastSpell(SpellId);
        }
        spells.HideCursor();
    }
}

/*
 * Manages the three spell slots: locking and disabling them, showing a targeting cursor for one
 * spell, and casting. Slots, casters and lock flags are indexed by slot, while the speed and power
 * tables are indexed by spell id, and ShowCursor indexes Slots by spell id. CastSpell needs a slot
 * that is off cooldown and has charges. It spends one charge in the active profile, passes the
 * cursor position for placeable spells, then starts the slot's cooldown and records the use in
 * PlayerStats.
 */
using UnityEngine;

public class PlayerSpells : GlobalBehaviour<PlayerSpells>, IGlobal {
    [SerializeField]
    private SpellCursor CursorRef;
    public Heroes HeroesRef;

    public SpellDragged DragCursor;

    public float[] SpellSpeeds;
    public float[] SpellPowers;

    public static readonly int SlotNum=3;

    public SpellSlot[] Slots=new SpellSlot[SlotNum];
    public SpellCastBase[] SpellCasters=new SpellCastBase[SlotNum];

    private bool[] SlotsLocked=new bool[SlotNum];

    private int cursorSpellId=-1;

    public event GameEvent<int> OnSpellCasted;
    public event GameEvent<int, bool> OnSpellLockedChanged;
    public event GameEvent<int, float> OnSpellCooldown;

    public int CursorSpellId {
        get {
            return cursorSpellId;
        }
    }

    public bool Casted {
        get;
        private set;
    }

    public bool Inited {
        get;
        set;
    }

    public bool IsCasting {
        get {
            return CursorRef.enabled;
        }
    }

    public bool SpellCursorCorrect {
        get {
            // This is false while the cursor holds the IncorrectPos marker.
            return CursorRef.CursorPosWorld!=SpellCursor.IncorrectPos;
        }
    }

    public bool IsOnCooldown(int slotId) {
        return HeroesRef.IsOnCooldown(slotId);
    }

    public bool AnyNull {
        get {
            for(int i=0; i<SlotNum; i++) {
                // A null Spell marks a disabled slot.
                if(Slots[i].Spell==null) {
                    return true;
                }
            }
            return false;
        }
    }

    private void Awake() {
        InitInstance();
        // Both tables are sized one past SpellBook.Count, and every entry starts at speed 1.5 and
        // power 5.
        SpellSpeeds=new float[SpellBook.Count+1];
        SpellPowers=new float[SpellBook.Count+1];

        for(int i=0; i<SpellBook.Count+1; i++) {
            SpellSpeeds[i]=1.5f;
            SpellPowers[i]=5;

        }
        SpellPowers[3]=1;
    }

    private void Start() {
        HideCursor(false);
    }

    public void DisableSlot(int slot) {
        // Disabling clears the spell and also locks the slot. UnlockSlot restores only the lock
        // flag, not the spell.
        Slots[slot].Spell=null;
        LockSlot(slot);
    }

    public bool IsDisabledSlot(int slot) {
        return Slots[slot].Spell==null;
    }

    public bool IsLockedSlot(int slot) {
        return SlotsLocked[slot];
    }

    public void LockSlot(int slot) {
        Slots[slot].LockedChanged(true);
        SlotsLocked[slot]=true;
        if(OnSpellLockedChanged!=null) {
            OnSpellLockedChanged.Invoke(slot, true);
        }
    }

    public void UnlockSlot(int slot) {
        Slots[slot].LockedChanged(false);
        SlotsLocked[slot]=false;
        if(OnSpellLockedChanged!=null) {
            OnSpellLockedChanged.Invoke(slot, false);
        }
    }

    public void OverrideSpellCursor(Vector3 pos) {
        CursorRef.CursorPosWorld=pos;
    }

    public void ShowCursor(int spellId) {
        // If a cursor is already showing, the current spell is kept.
        if(CursorRef.enabled) {
            return;
        }

        CursorRef.SelectFireball=spellId==SpellBook.FireballId;
        CursorRef.SelectLightning=spellId==SpellBook.LightningId;
        CursorRef.SelectBlizzard=spellId==SpellBook.BlizzardId;

        SpellStats stats=Slots[spellId].Spell;
        if(stats==null) {
            return;
        }
        CursorRef.SelectRail=stats.SelectRail;
        CursorRef.SelectColumn=stats.SelectColumn;
        CursorRef.RoundToRails=stats.RoundToRails;
        CursorRef.RoundToColumns=stats.RoundToColumns;
        // The cursor is enabled only after the spell's selection rules are copied, and never for
        // an empty slot.
        CursorRef.enabled=true;
        cursorSpellId=spellId;
        Casted=false;
    }

    public void HideCursor(bool hack=true) {
        if(!CursorRef.enabled) {
            return;
        }
        CursorRef.enabled=false;
        cursorSpellId=-1;
        Casted=false;
    }

    public void SpellCasted(int id) {
        if(OnSpellCasted!=null) {
            OnSpellCasted(id);
        }
    }

    public void SpellCooldown(int id, float duration) {
        if(OnSpellCooldown!=null) {
            OnSpellCooldown(id, duration);
        }
    }

    public bool ChargesLeft(int id) {
        return Slots[id].ChargesLeft;
    }

    public void CastSpell(int slotId) {
        SpellSlot slot=Slots[slotId];
        // Cooldown and charges are both checked before the profile charge is spent, so a refused
        // cast costs nothing.
        if(slot.IsOnCooldown) {
            return;
        }

        if(!slot.ChargesLeft) {
            return;
        }
        var profile=GlobalBehaviour<ProfileLoader>.Instance.Active;
        profile.SpellCharges[slot.SpellId].Value--;

        float power=SpellPowers[slot.SpellId];
        // Spells that are not placeable get Vector3.zero instead of the cursor position.
        Vector3 pos=slot.Spell.Placeable?CursorRef.CursorPosWorld:Vector3.zero;
        SpellCasters[slotId].Cast(pos, power);
        SpellCasted(slot.SpellId);
        slot.Cooldown();
        // This is counted by slot index, not by spell id.
        PlayerStats.SpellUsed(slotId);
        // Casted stays true until the next ShowCursor or HideCursor.
        Casted=true;
    }
}

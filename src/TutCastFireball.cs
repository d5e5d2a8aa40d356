/*
 * Runs a tutorial step that freezes the player's controls, spawns one enemy near the left edge,
 * then spotlights the Fireball slot and loops a hand animation until any spell is cast.
 * WaitForShow sets the scene and calls Open. Prepare builds the overlay, moves the slot and drag
 * cursor into the tutorial root, subscribes to OnSpellCasted and starts the loop. The cast handler
 * calls TutorialClosed, and Cleanup undoes the reparenting, unsubscribes, kills the loop and pops
 * the game screen. Cleanup reads the fields filled in by WaitForShow and Prepare.
 */
using System.Collections;
using DG.Tweening;
using Mad;
using UnityEngine;

public class TutCastFireball : TutorialEntry
{
    UnitRefs unit;
    SpriteRenderer spr;

    RectTransform slotRect;
    Transform slotParentOld;

    RectTransform spellCursorRect;
    Transform spellCursorParentOld;

    /// <summary>
    /// Looked up on every access rather than cached, indexed by the Fireball id.
    /// </summary>
    SpellSlot Slot
    {
        get
        {
            return GlobalBehaviour<PlayerSpells>.Instance.Slots[SpellBook.FireballId];
        }
    }

    SpellDragged DragCursor
    {
        get
        {
            return GlobalBehaviour<PlayerSpells>.Instance.DragCursor;
        }
    }

    Vector3 min;
    Vector3 max;

    public override IEnumerator WaitForShow()
    {
        // During the half-second lead-in, the Fireball slot is locked, the other two slots are
        // disabled and hidden, and spells, dragging and shooting are all switched off.
        GlobalBehaviour<PlayerSpells>.Instance.LockSlot(SpellBook.FireballId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerState>.Instance.SpellsAllowed = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = true;
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = false;

        int rail = 2;
        // The enemy goes on rail 2, in the column nearest a point 2 world units right of the
        // screen's left edge, and uses the theme's first enemy stats.
        int col = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnNum(GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft + 2f);
        LevelTheme theme = GlobalBehaviour<LevelMgr>.Instance.Theme;
        unit = GlobalBehaviour<UnitMgr>.Instance.SpawnUnit(theme.StatsEnemy[0], EUnitType.Normal, rail, col, 0f);
        unit.AnimRef.Play("Idle");
        unit.CtrlRef.Stop(0.6f);

        // Uses unscaled time, so the wait still ends if the game's time scale is zero.
        yield return new WaitForSecondsUnscaled(0.5f);
        Open();
    }

    protected override void Prepare(TutorialContext context)
    {
        context.SetText("You can also cast spells");
        context.SetTextBottom("by gestures");

        spr = unit.SpriteRef;
        // The animator is turned off so the frame copied into the fake sprite below matches what
        // the unit shows.
        unit.AnimRef.enabled = false;

        Vector3 pUp = Camera.main.WorldToViewportPoint(spr.bounds.max).WithZ(0);
        Vector3 pDown = Camera.main.WorldToViewportPoint(spr.bounds.min).WithZ(0);
        RectTransform anchor = context.FakeSpriteRef.GetComponent<RectTransform>();
        // Min and Max order the two viewport corners, so the anchor box stays valid whichever
        // corner maps lower or further left. With zero anchoredPosition and sizeDelta the overlay
        // fills exactly that box, and the -1 X scale mirrors it.
        anchor.anchorMin = Vector2.Min(pDown, pUp);
        anchor.anchorMax = Vector2.Max(pDown, pUp);
        anchor.anchoredPosition3D = Vector3.zero;
        anchor.sizeDelta = Vector2.zero;
        anchor.localScale = anchor.localScale.WithX(-1);
        context.FakeSpriteRef.ImageRef.sprite = spr.sprite;
        context.FakeSpriteRef.ImageRef.color = spr.color;
        context.FakeSpriteRef.gameObject.SetActive(true);

        slotRect = Slot.GetComponent<RectTransform>();
        slotParentOld = slotRect.parent;
        // worldPositionStays is false, so the slot keeps its local layout values under the
        // tutorial root; Cleanup returns it to slotParentOld as first sibling.
        slotRect.SetParent(context.RootRef, false);

        // Any cast, whatever its id, ends the tutorial through PlayerSpells_OnSpellCasted.
        GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted += PlayerSpells_OnSpellCasted;

        GlobalBehaviour<PlayerSpells>.Instance.UnlockSlot(SpellBook.FireballId);
        GlobalBehaviour<ProfileLoader>.Instance.Active.SpellsUnlocked[SpellBook.FireballId].Value = true;
        GlobalBehaviour<PlayerState>.Instance.SpellsAllowed = true;

        // A charge of 1 is written and saved only when none are left, so the player has a Fireball
        // to cast.
        if (!GlobalBehaviour<PlayerSpells>.Instance.ChargesLeft(SpellBook.FireballId))
        {
            var profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
            profile.SpellCharges[SpellBook.FireballId].Value = 1;
            profile.Save();
        }

        spellCursorRect = DragCursor.GetComponent<RectTransform>();
        spellCursorParentOld = spellCursorRect.parent;
        // Here worldPositionStays is true, so the cursor keeps its on-screen place while moving
        // into the tutorial root.
        spellCursorRect.SetParent(context.RootRef, true);

        context.SpellGlowRef.gameObject.SetActive(true);
        context.SpellGlowRef.color = Color.red;
        context.SpellIconRef.sprite = Slot.Spell.Icon;

        // The hand's pivot is anchored at the viewport point half a unit right of and one unit
        // above the enemy.
        Vector3 o = unit.transform.position + new Vector3(0.5f, 1f);
        Vector3 pos = Camera.main.WorldToViewportPoint(o).WithZ(0);

        context.Hand2Ref.Pivot.anchorMin = pos;
        context.Hand2Ref.Pivot.anchorMax = pos;
        context.Hand2Ref.gameObject.SetActive(true);

        Vector3 off = new Vector3(9f, -78f, 0f);

        // Worked values: max = (9, -78) + (0, 300) = (9, 222) and min = (9, -78), so each cycle
        // the hand slides 300 units straight down.
        max = off + new Vector3(0, 3) * 100;
        min = off + new Vector3(0, 0) * 100;

        context.Hand2Ref.Movable.localPosition = max;

        Tweener min_max = context.Hand2Ref.Movable.DOLocalMove(min, 0.5f).SetEase(HandEase);
        Tweener zero_twown = context.Hand2Ref.Movable.DORotate(Vector3.zero, 0.5f).OnComplete(() =>
        {
            SetTrails(context, true);
        });

        Tweener zero_nexts = context.Hand2Ref.Movable.DORotate(Vector3.zero, 0.5f).OnComplete(() =>
        {
            SetTrails(context, false);
        });

        // After a 0.5 s delay the sequence does three steps. It rotates to zero and turns the
        // trail on, moves from max to min with HandEase, then rotates to zero again and turns the
        // trail off. -1 loops means it repeats until Cleanup kills it.
        seq = DOTween.Sequence().SetDelay(0.5f).Append(zero_twown).Append(min_max).Append(zero_nexts).SetLoops(-1);

        seq.Play();
    }

    void SetTrails(TutorialContext context, bool on)
    {
        context.Hand2Ref.Trail.enabled = on;
    }

    Sequence seq;

    void PlayerSpells_OnSpellCasted(int arg)
    {
        TutorialClosed();
    }

    protected override void Cleanup(TutorialContext context)
    {
        // seq stays null until Prepare builds it; Kill(true) completes the sequence before killing
        // it.
        if (seq != null)
            seq.Kill(true);

        unit.AnimRef.enabled = true;
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingAllowed = true;
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = true;

        slotRect.SetParent(slotParentOld, false);
        slotRect.SetAsFirstSibling();
        GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted -= PlayerSpells_OnSpellCasted;

        spellCursorRect.SetParent(spellCursorParentOld, true);
        spellCursorRect.SetAsLastSibling();

        context.SpellGlowRef.gameObject.SetActive(false);
        context.Hand2Ref.gameObject.SetActive(false);

        GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
    }

    protected override void Tick(TutorialContext context)
    {

    }
}

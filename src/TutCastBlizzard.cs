/*
 * Runs the Blizzard tutorial in three steps. WaitForShow locks every slot, forbids spells,
 * dragging and shooting, spawns a halted idle enemy on rail 2 near the left edge, and opens after
 * half a second. Prepare covers that enemy with a fake sprite, lifts the Blizzard slot and drag
 * cursor under the tutorial root, unlocks Blizzard with at least one charge and loops the hand
 * animation. A cast closes the tutorial; Cleanup then kills the loop, puts the slot and cursor
 * back, restores the flags and the other two slots, and pops a screen.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Blizzard tutorial, the level-20 step. Fireball and Lightning are locked rather than disabled
/// during it; the two hands spread apart over the enemy, the pinch that casts Blizzard.
/// </summary>
public class TutCastBlizzard : TutorialEntry
{
    UnitRefs unit;
    SpriteRenderer spr;

    RectTransform slotRect;
    Transform slotParentOld;

    RectTransform spellCursorRect;
    Transform spellCursorParentOld;

    SpellSlot Slot
    {
        get
        {
            return GlobalBehaviour<PlayerSpells>.Instance.Slots[SpellBook.BlizzardId];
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
        // Blizzard is unlocked again in Prepare, the other two only in Cleanup.
        GlobalBehaviour<PlayerSpells>.Instance.LockSlot(SpellBook.BlizzardId);
        GlobalBehaviour<PlayerSpells>.Instance.LockSlot(SpellBook.FireballId);
        GlobalBehaviour<PlayerSpells>.Instance.LockSlot(SpellBook.LightningId);

        GlobalBehaviour<PlayerState>.Instance.SpellsAllowed = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = true;
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = false;

        int rail = 2;
        // The column nearest a point 2 world units in from the left edge.
        int col = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnNum(GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft + 2f);
        LevelTheme theme = GlobalBehaviour<LevelMgr>.Instance.Theme;
        // Kept for Prepare, which copies its sprite, and Cleanup, which turns its animator back
        // on.
        unit = GlobalBehaviour<UnitMgr>.Instance.SpawnUnit(theme.StatsEnemy[0], EUnitType.Normal, rail, col, 0f);
        unit.AnimRef.Play("Idle");
        unit.CtrlRef.Stop(0.6f);

        yield return new WaitForSecondsUnscaled(0.5f);
        Open();
    }

    protected override void Prepare(TutorialContext context)
    {
        context.SetText("New spell unlocked");
        context.SetTextBottom("<color=#1CB4EFFF>Blizzard!</color>");

        spr = unit.SpriteRef;
        // Frozen so the copied sprite matches the unit's pose; Cleanup re-enables it.
        unit.AnimRef.enabled = false;

        // The sprite's world bounds become viewport corners, so the fake sprite's anchors frame
        // the unit on screen; Min and Max order them whichever way the camera maps.
        Vector3 pUp = Camera.main.WorldToViewportPoint(spr.bounds.max).WithZ(0);
        Vector3 pDown = Camera.main.WorldToViewportPoint(spr.bounds.min).WithZ(0);
        RectTransform anchor = context.FakeSpriteRef.GetComponent<RectTransform>();
        anchor.anchorMin = Vector2.Min(pDown, pUp);
        anchor.anchorMax = Vector2.Max(pDown, pUp);
        // Zero offset and size make the rect exactly its anchor box.
        anchor.anchoredPosition3D = Vector3.zero;
        anchor.sizeDelta = Vector2.zero;
        anchor.localScale = anchor.localScale.WithX(-1);
        context.FakeSpriteRef.ImageRef.sprite = spr.sprite;
        context.FakeSpriteRef.ImageRef.color = spr.color;
        context.FakeSpriteRef.gameObject.SetActive(true);

        slotRect = Slot.GetComponent<RectTransform>();
        // The old parent is restored in Cleanup.
        slotParentOld = slotRect.parent;
        slotRect.SetParent(context.RootRef, false);

        GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted += PlayerSpells_OnSpellCasted;

        GlobalBehaviour<PlayerSpells>.Instance.UnlockSlot(SpellBook.BlizzardId);
        // Written to the profile too, so the unlock outlasts this level; SpellSlot.Start reads it.
        GlobalBehaviour<ProfileLoader>.Instance.Active.SpellsUnlocked[SpellBook.BlizzardId].Value = true;
        GlobalBehaviour<PlayerState>.Instance.SpellsAllowed = true;

        // With no charges a press on the slot opens the shop instead of dragging, so one charge is
        // given and saved.
        if (!GlobalBehaviour<PlayerSpells>.Instance.ChargesLeft(SpellBook.BlizzardId))
        {
            var profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
            profile.SpellCharges[SpellBook.BlizzardId].Value = 1;
            profile.Save();
        }

        spellCursorRect = DragCursor.GetComponent<RectTransform>();
        spellCursorParentOld = spellCursorRect.parent;
        // Keeps its world position, unlike the slot, so it stays where SpellDragged puts it.
        spellCursorRect.SetParent(context.RootRef, true);

        context.SpellGlowRef.gameObject.SetActive(true);
        context.SpellGlowRef.color = Color.cyan;
        context.SpellIconRef.sprite = Slot.Spell.Icon;

        // The hands point 1 world unit above the enemy, as a viewport point for the anchors.
        Vector3 o = unit.transform.position + new Vector3(0, 1f);
        Vector3 pos = Camera.main.WorldToViewportPoint(o).WithZ(0);

        // The opposite hand is Hand1 mirrored, so the same local moves take it the other way.
        foreach (Hand hand in new[] { context.Hand1Ref, context.Hand1OppositeRef })
        {
            hand.Pivot.anchorMin = pos;
            hand.Pivot.anchorMax = pos;
            hand.gameObject.SetActive(true);
        }

        // Each hand starts 50 units from the middle and spreads out to 250.
        Vector3 off = new Vector3(9f, -78f, 0f);

        // max is the start and min the end: max = (9 + 50, -78) = (59, -78), min = (9 + 250, -78)
        // = (259, -78).
        max = off + new Vector3(0.5f, 0) * 100;
        min = off + new Vector3(2.5f, 0) * 100;

        context.Hand1Ref.Movable.localPosition = max;
        context.Hand1OppositeRef.Movable.localPosition = max;

        SetTrails(context, false);
        // Trails go on when this rotation ends and off when zero_nexts ends, so they are off when
        // the loop restarts and the hands jump back to max.
        Tweener zero_twown = context.Hand1Ref.Movable.DORotate(Vector3.zero, 0.5f).OnComplete(() =>
        {
            SetTrails(context, true);
        });
        Tweener min_max = context.Hand1Ref.Movable.DOLocalMove(min, 0.5f).SetEase(HandEase);
        Tweener min_max_opposite = context.Hand1OppositeRef.Movable.DOLocalMove(min, 0.5f).SetEase(HandEase);

        Tweener zero_nexts = context.Hand1Ref.Movable.DORotate(Vector3.zero, 0.5f).OnComplete(() =>
        {
            SetTrails(context, false);
        });

        // Both spreads run together, from 0.5 s into each loop.
        seq = DOTween.Sequence().SetDelay(0.5f).Append(zero_twown).Append(min_max).Insert(0.5f, min_max_opposite).Append(zero_nexts).SetLoops(-1);

        // Kept in seq so Cleanup can stop the endless loop.
        seq.Play();
    }

    void SetTrails(TutorialContext context, bool on)
    {
        context.Hand1Ref.Trail.enabled = on;
        context.Hand1OppositeRef.Trail.enabled = on;
    }

    Sequence seq;

    /// <summary>
    /// Raised for any cast, but only Blizzard is unlocked and charged while this runs.
    /// </summary>
    void PlayerSpells_OnSpellCasted(int arg)
    {
        TutorialClosed();
    }

    protected override void Cleanup(TutorialContext context)
    {
        // seq is still null if Prepare never ran.
        if (seq != null)
            seq.Kill(true);

        unit.AnimRef.enabled = true;
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingAllowed = true;
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = true;
        // Blizzard stays unlocked; only the two locked for the tutorial are freed.
        GlobalBehaviour<PlayerSpells>.Instance.UnlockSlot(SpellBook.FireballId);
        GlobalBehaviour<PlayerSpells>.Instance.UnlockSlot(SpellBook.LightningId);

        slotRect.SetParent(slotParentOld, false);
        // The slot goes back as first child, the drag cursor below as last, drawn over its
        // siblings.
        slotRect.SetAsFirstSibling();
        GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted -= PlayerSpells_OnSpellCasted;

        spellCursorRect.SetParent(spellCursorParentOld, true);
        spellCursorRect.SetAsLastSibling();

        context.SpellGlowRef.gameObject.SetActive(false);
        context.Hand1Ref.gameObject.SetActive(false);
        context.Hand1OppositeRef.gameObject.SetActive(false);

        GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
    }

    /// <summary>
    /// Nothing per frame; the cast event ends the tutorial.
    /// </summary>
    protected override void Tick(TutorialContext context)
    {

    }
}

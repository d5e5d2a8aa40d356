/*
 * Runs the Lightning unlock tutorial step. It freezes controls, locks Lightning and Fireball,
 * disables and hides Blizzard, and spawns one enemy near the left edge. It then spotlights the
 * Lightning slot in magenta and loops a sideways hand swipe until any spell is cast. WaitForShow
 * sets the scene and calls Open. Prepare builds the overlay, moves the slot and drag cursor into
 * the tutorial root and subscribes to OnSpellCasted. The cast handler calls TutorialClosed.
 * Cleanup restores the hierarchy and flags, unlocks Fireball again and pops the game screen.
 */
using System.Collections;
using DG.Tweening;
using Mad;
using UnityEngine;

public class TutCastLightning : TutorialEntry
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
            return GlobalBehaviour<PlayerSpells>.Instance.Slots[SpellBook.LightningId];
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
        GlobalBehaviour<PlayerSpells>.Instance.LockSlot(SpellBook.LightningId);
        // Fireball is locked for the length of this step as well; Cleanup unlocks it again.
        GlobalBehaviour<PlayerSpells>.Instance.LockSlot(SpellBook.FireballId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerState>.Instance.SpellsAllowed = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = true;
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = false;

        int rail = 2;
        // The enemy goes on rail 2, in the column nearest 2 world units right of the left screen
        // edge, with the theme's first enemy stats.
        int col = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnNum(GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft + 2f);
        LevelTheme theme = GlobalBehaviour<LevelMgr>.Instance.Theme;
        unit = GlobalBehaviour<UnitMgr>.Instance.SpawnUnit(theme.StatsEnemy[0], EUnitType.Normal, rail, col, 0f);
        unit.AnimRef.Play("Idle");
        unit.CtrlRef.Stop(0.6f);

        // Uses unscaled time, so the wait ends even when the game's time scale is zero.
        yield return new WaitForSecondsUnscaled(0.5f);
        Open();
    }

    protected override void Prepare(TutorialContext context)
    {
        context.SetText("New spell unlocked");
        context.SetTextBottom("<color=#C60DF8FF>Lightning!</color>");

        spr = unit.SpriteRef;
        // The animator is stopped so the sprite frame copied into the overlay matches the unit.
        unit.AnimRef.enabled = false;

        Vector3 pUp = Camera.main.WorldToViewportPoint(spr.bounds.max).WithZ(0);
        Vector3 pDown = Camera.main.WorldToViewportPoint(spr.bounds.min).WithZ(0);
        RectTransform anchor = context.FakeSpriteRef.GetComponent<RectTransform>();
        // Min and Max order the projected corners into a valid anchor box. Zero anchoredPosition
        // and sizeDelta make the overlay fill it, and the -1 X scale mirrors it.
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
        // worldPositionStays false keeps the slot's local layout under the tutorial root; Cleanup
        // moves it back as first sibling.
        slotRect.SetParent(context.RootRef, false);

        // Any cast, whatever its id, ends the tutorial through PlayerSpells_OnSpellCasted.
        GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted += PlayerSpells_OnSpellCasted;

        GlobalBehaviour<PlayerSpells>.Instance.UnlockSlot(SpellBook.LightningId);
        GlobalBehaviour<ProfileLoader>.Instance.Active.SpellsUnlocked[SpellBook.LightningId].Value = true;
        GlobalBehaviour<PlayerState>.Instance.SpellsAllowed = true;

        // One charge is granted and saved only when none remain, so the closing cast is possible.
        if (!GlobalBehaviour<PlayerSpells>.Instance.ChargesLeft(SpellBook.LightningId))
        {
            var profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
            profile.SpellCharges[SpellBook.LightningId].Value = 1;
            profile.Save();
        }

        spellCursorRect = DragCursor.GetComponent<RectTransform>();
        spellCursorParentOld = spellCursorRect.parent;
        // worldPositionStays true keeps the cursor at its current screen place under the new
        // parent.
        spellCursorRect.SetParent(context.RootRef, true);

        context.SpellGlowRef.gameObject.SetActive(true);
        context.SpellGlowRef.color = Color.magenta;
        context.SpellIconRef.sprite = Slot.Spell.Icon;

        // The hand's pivot is anchored one unit above the enemy.
        Vector3 o = unit.transform.position + new Vector3(0, 1f);
        Vector3 pos = Camera.main.WorldToViewportPoint(o).WithZ(0);

        context.Hand2Ref.Pivot.anchorMin = pos;
        context.Hand2Ref.Pivot.anchorMax = pos;
        context.Hand2Ref.gameObject.SetActive(true);

        // The hand starts tilted to q2 (45 degrees about Z), and the first tween turns it to q1
        // (90 degrees). The last tween also targets q1.
        Quaternion q1 = Quaternion.Euler(0, 0, 90);
        Quaternion q2 = Quaternion.Euler(0, 0, 45);

        Vector3 off = new Vector3(9f, -0f, 0f);

        // Worked values: max = (9, 0) + (-500, 0) = (-491, 0) and min = (9, 0) + (50, 0) = (59,
        // 0), so the hand swipes 550 units to the right.
        max = off + new Vector3(-5, 0) * 100;
        min = off + new Vector3(00.5f, 0) * 100;

        context.Hand2Ref.Movable.localPosition = max;
        context.Hand2Ref.Movable.transform.rotation = q2;
        // The trail starts off and comes on only after the first rotation, so the move to the
        // start pose draws no streak.
        SetTrails(context, false);
        Tweener zero_twown = context.Hand2Ref.Movable.DORotateQuaternion(q1, 0.5f).OnComplete(() =>
        {
            SetTrails(context, true);
        });
        Tweener min_max = context.Hand2Ref.Movable.DOLocalMove(min, 0.5f).SetEase(HandEase);

        Tweener zero_nexts = context.Hand2Ref.Movable.DORotateQuaternion(q1, 0.5f).OnComplete(() =>
        {
            SetTrails(context, false);
        });

        // There is no start delay. The three 0.5 s tweens run back to back, and -1 loops repeats
        // them until Cleanup kills the sequence.
        seq = DOTween.Sequence().Append(zero_twown).Append(min_max).Append(zero_nexts).SetLoops(-1);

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
        // seq is null until Prepare builds it; Kill(true) completes the sequence before killing
        // it.
        if (seq != null)
            seq.Kill(true);

        unit.AnimRef.enabled = true;
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingAllowed = true;
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = true;
        // Undoes the Fireball lock set in WaitForShow.
        GlobalBehaviour<PlayerSpells>.Instance.UnlockSlot(SpellBook.FireballId);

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

/*
 * Runs a Fireball unlock tutorial step. It freezes controls, spawns one enemy near the left edge
 * and announces the spell, then loops a hand gesture until any spell is cast. The gesture runs
 * from a point derived from the Fireball slot to the centre of the enemy overlay. WaitForShow sets
 * the scene and calls Open. Prepare builds the overlay, moves the slot and drag cursor into the
 * tutorial root, subscribes to OnSpellCasted and starts the loop. The cast handler calls
 * TutorialClosed, and Cleanup restores the hierarchy and player flags and pops the game screen.
 * The hand is detached from the UI and moved in world coordinates.
 */
using System.Collections;
using DG.Tweening;
using Mad;
using UnityEngine;

public class TutCastFireballOld : TutorialEntry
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
        // During the half-second lead-in, the Fireball slot is locked, the other slots are
        // disabled and hidden, and spells, dragging and shooting are off.
        GlobalBehaviour<PlayerSpells>.Instance.LockSlot(SpellBook.FireballId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.LightningId);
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
        // A rich-text color tag tints only the spell name.
        context.SetTextBottom("<color=#EF201CFF>Fireball!</color>");

        spr = unit.SpriteRef;
        // The animator is stopped so the frame copied into the overlay stays matched to the unit.
        unit.AnimRef.enabled = false;

        Vector3 pUp = Camera.main.WorldToViewportPoint(spr.bounds.max).WithZ(0);
        Vector3 pDown = Camera.main.WorldToViewportPoint(spr.bounds.min).WithZ(0);
        RectTransform anchor = context.FakeSpriteRef.GetComponent<RectTransform>();
        // Min and Max order the projected corners into a valid anchor box. Zero anchoredPosition
        // and sizeDelta make the overlay fill it, and the -1 X scale mirrors the image.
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

        GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted += PlayerSpells_OnSpellCasted;

        GlobalBehaviour<PlayerSpells>.Instance.UnlockSlot(SpellBook.FireballId);
        GlobalBehaviour<ProfileLoader>.Instance.Active.SpellsUnlocked[SpellBook.FireballId].Value = true;
       
        GlobalBehaviour<PlayerState>.Instance.SpellsAllowed = true;

        // A charge is granted and saved only when none remain, so the cast that closes the
        // tutorial is possible.
        if (!GlobalBehaviour<PlayerSpells>.Instance.ChargesLeft(SpellBook.FireballId))
        {
            var profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
            profile.SpellCharges[SpellBook.FireballId].Value = 1;
            profile.Save();
        }

        spellCursorRect = DragCursor.GetComponent<RectTransform>();
        spellCursorParentOld = spellCursorRect.parent;
        // worldPositionStays true keeps the cursor at its current screen place under the new
        // parent.
        spellCursorRect.SetParent(context.RootRef, true);

        context.SpellGlowRef.gameObject.SetActive(true);
        context.SpellGlowRef.color = Color.red;
        context.SpellIconRef.sprite = Slot.Spell.Icon;

        Vector3 o = unit.transform.position + new Vector3(0, 0.5f);
        Vector3 pos = Camera.main.WorldToViewportPoint(o).WithZ(0);

        context.Hand1Ref.Pivot.anchorMin = pos;
        context.Hand1Ref.Pivot.anchorMax = pos;
        context.Hand1Ref.gameObject.SetActive(true);

        Vector3 off = new Vector3(1, -1);

        // This finds the slot's centre. Example: for anchor y from 0.1 to 0.3 and anchoredPosition
        // (100, 0), start = 72 and height = 144, so final = (100, 144). Dividing by 1280 by 720
        // gives (0.078, 0.2).
        float start = slotRect.anchorMin.y * 720;

        float height = (slotRect.anchorMax.y - slotRect.anchorMin.y) * 720;
        var final = slotRect.anchoredPosition3D + new Vector3(0, start + height/2);
        var normalizated = VectorEx.Div(final, new Vector3(1280, 720, 1));

        // The slot point and the overlay centre are each projected to world space, have X negated,
        // are raised 10 units and have Z fixed at 4.
        Vector3 p1 = Camera.main.ViewportToWorldPoint(normalizated);

        p1 = p1.WithX(-p1.x);
        p1 += Vector3.up * 10;
        p1 = p1.WithZ(4);

        // n is the centre of the overlay's anchor box, the enemy's mirrored silhouette in viewport
        // terms.
        Vector3 mc = anchor.anchorMax - anchor.anchorMin;
        mc = new Vector3(mc.x, mc.y, 0);

        var n = new Vector3(anchor.anchorMin.x, anchor.anchorMin.y) + mc / 2;
        Vector3 p2 = Camera.main.ViewportToWorldPoint(n);

        p2 = p2.WithX(-p2.x);
        p2 += Vector3.up * 10;
        p2 = p2.WithZ(4);

        // Both ends share the (1, -1) shift; max is at the slot and min at the enemy.
        max = p1 + off;
        min = p2 + off;

        // With the scene root as parent and worldPositionStays false, the position and scale set
        // next act as world values, free of the UI hierarchy.
        context.Hand1Ref.Movable.SetParent(null, false);

        context.Hand1Ref.Movable.localScale = new Vector3(1.3f, 1.3f, 1);
        context.Hand1Ref.Movable.position = max;

        // After a 0.5 s delay each cycle runs three steps. The hand tilts to 20 degrees and its
        // trail comes on, then it moves from max to min with HandEase. Finally it tilts back to 0
        // and the trail goes off. It loops until Cleanup kills it.
        Tweener min_max = context.Hand1Ref.Movable.DOMove(min, 0.5f).SetEase(HandEase);
        Tweener zero_twown = context.Hand1Ref.Movable.DORotate(new Vector3(0,0, 20), 0.5f).OnComplete(() =>
        {
            SetTrails(context, true);
        });

        Tweener zero_nexts = context.Hand1Ref.Movable.DORotate(new Vector3(0, 0, 0), 0.5f).OnComplete(() =>
        {
            SetTrails(context, false);
        });

        seq = DOTween.Sequence().SetDelay(0.5f).Append(zero_twown).Append(min_max).Append(zero_nexts).SetLoops(-1);

        seq.Play();
    }

    void SetTrails(TutorialContext context, bool on)
    {
        context.Hand1Ref.Trail.enabled = on;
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

        slotRect.SetParent(slotParentOld, false);
        slotRect.SetAsFirstSibling();
        GlobalBehaviour<PlayerSpells>.Instance.OnSpellCasted -= PlayerSpells_OnSpellCasted;

        spellCursorRect.SetParent(spellCursorParentOld, true);
        spellCursorRect.SetAsLastSibling();

        context.SpellGlowRef.gameObject.SetActive(false);
        context.Hand2Ref.gameObject.SetActive(false);
        // Movable was moved to the scene root in Prepare, so it is switched off on its own.
        context.Hand1Ref.Movable.gameObject.SetActive(false);

        GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
    }

    protected override void Tick(TutorialContext context)
    {

    }
}

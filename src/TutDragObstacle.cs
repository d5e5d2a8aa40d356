/*
 * Runs the drag step of the tutorial. It spawns an obstacle near the right edge and a halted enemy
 * near the left, then shows a highlighted copy of the obstacle, a target marker beside the enemy
 * and a hand that mimics a press-and-drag. WaitForShow sets the scene up with input locked and
 * then calls Open. Prepare builds the hint and unlocks dragging, and Tick keeps the highlight on
 * the obstacle each frame. Releasing a real touch on the obstacle ends the step, and Cleanup
 * restores shooting, saves the step's flag and pops the screen.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class TutDragObstacle : TutorialEntry {
    private UnitRefs unit;
    private ObstaclePoolable obstacle;

    private SpriteRenderer spr;
    private RectTransform swipeRect;

    private Vector3 min;
    private Vector3 max;
    private Sequence seq;
    private Hand hand;
    private Fx fxHelp;

    /// <summary>
    /// Drop point shown by the target marker: 1.5 world units right of the enemy, at its height.
    /// </summary>
    private Vector3 posDest;

    public override IEnumerator WaitForShow() {
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.FireballId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.BlizzardId);

        // Input, dragging and shooting stay off during the half-second wait, so nothing can happen
        // before the hint appears.
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = true;
        GlobalBehaviour<PlayerState>.Instance.InputAllowed = false;
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = false;

        float edge = GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft;

        // The obstacle spawns on rail index 3, at the column closest to 4 units inside the right
        // screen edge.
        var posStart = new Vector3() {
            x = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnPos(GlobalBehaviour<ScreenHelper>.Instance.EdgeRight - 4f),
            y = GlobalBehaviour<RailsMgr>.Instance.Rails[3].Position,
        };
        obstacle = GlobalBehaviour<ObstacleMgr>.Instance.Spawn(posStart);

        GlobalBehaviour<ScreenMgrGame>.Instance.ClearHelps = false;

        // The enemy goes on rail index 2, at the column nearest 3 units inside the left edge, so
        // the obstacle starts on the far side from it.
        int col = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnNum(edge + 3f);
        LevelTheme theme = GlobalBehaviour<LevelMgr>.Instance.Theme;
        unit = GlobalBehaviour<UnitMgr>.Instance.SpawnUnit(theme.StatsEnemy[0], EUnitType.Normal, 2, col, 0f);
        unit.AnimRef.Play("Idle");
        unit.CtrlRef.Stop(0.6f);
        posDest = new Vector3() { x = unit.tr.position.x + 1.5f, y = unit.tr.position.y };

        yield return new WaitForSecondsUnscaled(0.5f);
        Open();
    }

    protected override void Prepare(TutorialContext context) {
        context.SetText("Drag the obstacle\nto block the alien");

        context.ContinueRef.gameObject.SetActive(false);

        // Input and dragging are only allowed once the hint is on screen.
        GlobalBehaviour<PlayerState>.Instance.InputAllowed = true;
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingAllowed = true;

        spr = obstacle.RenderRef;

        // Both bounds corners are projected to viewport space and sorted with Min/Max, so
        // anchorMin never exceeds anchorMax. With zero position and size, the rect then covers
        // exactly the sprite.
        Vector3 v1 = Camera.main.WorldToViewportPoint(spr.bounds.max).WithZ(0f);
        Vector3 v2 = Camera.main.WorldToViewportPoint(spr.bounds.min).WithZ(0f);

        swipeRect = context.FakeSpriteRef.GetComponent<RectTransform>();
        swipeRect.anchorMin = VectorEx.Min(v2, v1);
        swipeRect.anchorMax = VectorEx.Max(v2, v1);

        swipeRect.anchoredPosition3D = Vector3.zero;
        swipeRect.sizeDelta = Vector2.zero;
        swipeRect.localScale = swipeRect.localScale.WithX(-1f);

        context.FakeSpriteRef.ImageRef.sprite = spr.sprite;
        context.FakeSpriteRef.ImageRef.color = spr.color;

        context.FakeSpriteRef.gameObject.SetActive(true);
        context.ArrowDirRef.gameObject.SetActive(true);

        Vector3 posCenter = obstacle.transform.position + new Vector3(0f, 1.0f, 0f);
        Vector3 posUI = Camera.main.WorldToViewportPoint(posCenter).WithZ(0f);

        hand = context.Hand1Ref;

        hand.Pivot.anchorMin = posUI;
        hand.Pivot.anchorMax = posUI;

        hand.Trail.enabled = false;
        hand.gameObject.SetActive(true);

        // The offset is fixed, giving max (35, -380) and min (35, -100). The hand starts at max
        // and slides 280 units up to min in 0.5 s.
        Vector3 posRandomized = new Vector3(55f, -80f, 0f);

        max = posRandomized + new Vector3(-20f, -300f);
        min = posRandomized + new Vector3(-20f, -20f);

        hand.Movable.localPosition = max;

        // The looped press cycle tilts the hand to 10 degrees over 0.5 s, then FakeDown presses.
        // After a 1 s hold it straightens over 0.25 s and FakeUp releases, then a 0.5 s segment
        // follows. SetLoops(-1) repeats the cycle without end.
        Tween seg1 = hand.Movable.DORotate(new Vector3(0, 0, 10), 0.5f).OnStepComplete(this.FakeDown);
        Tween seg2 = hand.Movable.DORotate(new Vector3(0, 0, 00), 0.25f).SetDelay(1f).OnStepComplete(this.FakeUp);
        Tween seg3 = hand.Movable.DORotate(new Vector3(0, 0, 00), 0.50f);
        seq = DOTween.Sequence()
                     .SetDelay(0.25f)
                     .Append(seg1)
                     .Append(seg2)
                     .Append(seg3)
                     .SetLoops(-1);

        // The looping sequence is started from MoveEnded, once the hand has reached its press
        // point.
        Tween tw = hand.Movable.DOLocalMove(min, 0.5f, false);
        tw.OnComplete(this.MoveEnded);
        tw.Play();

        // Real touches on the obstacle end the demo: a press hides the hand, and the release
        // closes the tutorial.
        obstacle.TouchRef.OnTouchDown += RealDown;
        obstacle.TouchRef.OnTouchUp += RealUp;

        Vector3 target = Camera.main.WorldToViewportPoint(posDest).WithZ(0f);
        RectTransform r = context.TargetRef;
        r.anchorMin = target;
        r.anchorMax = target;
        r.anchoredPosition3D = Vector3.zero;
        context.TargetRef.gameObject.SetActive(true);
    }

    private void MoveEnded() {
        seq.Play();
    }

    private void RealDown() {
        // Kill(true) sends the sequence to its end before killing it, and the hand stays hidden
        // for the rest of the step.
        seq.Kill(true);
        hand.gameObject.SetActive(false);
    }

    private void RealUp() {
        TutorialClosed();
    }

    /// <summary>
    /// Feeds a simulated press and drag start into the obstacle's touch handler, in step with the
    /// hand's tilt.
    /// </summary>
    private void FakeDown() {
        obstacle.TouchRef.TouchDown(true);
        obstacle.TouchRef.TouchDragStarted();
    }

    private void FakeUp() {
        obstacle.TouchRef.TouchUp(true);
        obstacle.TouchRef.TouchDragEnded();
    }

    /// <summary>
    /// Runs after Show's loop ends. The touch handlers are removed here, so later presses on the
    /// obstacle no longer reach this entry.
    /// </summary>
    protected override void Cleanup(TutorialContext context) {
        seq.Kill(true);
        seq = null;

        unit.AnimRef.enabled = true;
        unit = null;

        GlobalBehaviour<ScreenMgrGame>.Instance.ClearHelps = true;

        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = true;
        if (fxHelp != null) fxHelp.PoolMe();

        obstacle.TouchRef.OnTouchDown -= RealDown;
        obstacle.TouchRef.OnTouchUp -= RealUp;

        // Saving TutDrag records this step as seen in the profile.
        Profile p = GlobalBehaviour<ProfileLoader>.Instance.Active;
        p.TutDrag.Value = true;
        p.Save();

        GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
    }

    protected override void Tick(TutorialContext context) {
        // Dragging is re-allowed every frame, so any change made between frames is overridden
        // while the step is open.
        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingAllowed = true;

        // The highlight is refit to the obstacle's active sprite each frame, so it follows the
        // obstacle as it moves.
        SpriteRenderer spr = obstacle.TouchRef.GetSpriteActive();

        Vector3 v1 = Camera.main.WorldToViewportPoint(spr.bounds.max).WithZ(0f);
        Vector3 v2 = Camera.main.WorldToViewportPoint(spr.bounds.min).WithZ(0f);

        swipeRect.anchorMin = VectorEx.Min(v2, v1);
        swipeRect.anchorMax = VectorEx.Max(v2, v1);

        // The arrow takes the obstacle's X negated and a Y 10 units above it. The anchored Z is
        // then zeroed to keep the arrow on the canvas plane.
        Vector3 posArrow = new Vector3();
        Vector3 tmpPosArrow = posArrow;
        tmpPosArrow.x = -obstacle.transform.position.x;
        tmpPosArrow.y = obstacle.transform.position.y + 10f;
        tmpPosArrow.z = 0f;
        posArrow = tmpPosArrow;

        RectTransform r = context.ArrowDirRef.rectSelf;
        r.transform.position = posArrow;
        r.anchoredPosition3D = r.anchoredPosition3D.WithZ(0f);
    }
}

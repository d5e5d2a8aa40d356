/*
 * Runs the basic-attack step of the tutorial. An enemy is spawned and halted near the left edge,
 * then frozen and highlighted by a copy of its sprite, while a hand sweeps across it between
 * points on a circle. WaitForShow sets the scene up and calls Open, and Prepare builds the hint
 * and starts the sweeps. The first shot reported by BulletMgr closes the step. Cleanup then
 * re-enables the enemy's animation and dragging and pops the screen.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutShootEnemy : TutorialEntry {
    /// <summary>
    /// Radius, in the hand's local units, of the circle that the sweep end points lie on.
    /// </summary>
    private const float radius = 75f;

    private UnitRefs unit;
    private SpriteRenderer spr;
    private Hand hand;

    /// <summary>
    /// Circle centre, relative to the hand pivot.
    /// </summary>
    private Vector3 offset = new Vector3(55f, -80f, 0f);
    private Vector3 dst;
    private Vector3 src;

    /// <summary>
    /// Angle in degrees of the next sweep's end point. It grows without wrapping, which Cos and Sin
    /// handle.
    /// </summary>
    private float angleDst = 180f;

    public override IEnumerator WaitForShow() {
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.FireballId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = true;
        GlobalBehaviour<PlayerState>.Instance.InputAllowed = false;
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = true;

        int rail = 2;
        int col = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnNum(GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft + 2f);
        LevelTheme theme = GlobalBehaviour<LevelMgr>.Instance.Theme;
        unit = GlobalBehaviour<UnitMgr>.Instance.SpawnUnit(theme.StatsEnemy[0], EUnitType.Normal, rail, col, 0f);
        unit.AnimRef.Play("Idle");
        unit.CtrlRef.Stop(0.6f);

        yield return new WaitForSecondsUnscaled(0.5f);
        Open();
    }

    protected override void Prepare(TutorialContext context) {
        context.SetText("Swipe over the alien\nto use a Basic Attack");

        GlobalBehaviour<PlayerState>.Instance.InputAllowed = true;

        spr = unit.SpriteRef;
        // The animation is stopped so the sprite matches the still copy laid over it.
        unit.AnimRef.enabled = false;

        Vector3 v1 = Camera.main.WorldToViewportPoint(spr.bounds.max).WithZ(0f);
        Vector3 v2 = Camera.main.WorldToViewportPoint(spr.bounds.min).WithZ(0f);

        RectTransform swipeRect = context.FakeSpriteRef.GetComponent<RectTransform>();
        swipeRect.anchorMin = VectorEx.Min(v2, v1);
        swipeRect.anchorMax = VectorEx.Max(v2, v1);

        swipeRect.anchoredPosition3D = Vector3.zero;
        swipeRect.sizeDelta = Vector2.zero;
        swipeRect.localScale = swipeRect.localScale.WithX(-1f);

        context.FakeSpriteRef.ImageRef.sprite = spr.sprite;
        context.FakeSpriteRef.ImageRef.color = spr.color;

        context.FakeSpriteRef.gameObject.SetActive(true);

        GlobalBehaviour<BulletMgr>.Instance.OnShoot += BulletMgr_OnShoot;

        Vector3 posCenter = spr.bounds.center;
        Vector3 posUI = Camera.main.WorldToViewportPoint(posCenter).WithZ(0f);

        hand = context.Hand1Ref;

        hand.Pivot.anchorMin = posUI;
        hand.Pivot.anchorMax = posUI;

        hand.gameObject.SetActive(true);

        // Position circle by deg
        float startAngle = 0f;
        angleDst = 180f;

        // The start point is at 0 degrees: (55 + 75, -80) = (130, -80).
        src = offset + new Vector3(Mathf.Cos(Mathf.Deg2Rad * startAngle), Mathf.Sin(Mathf.Deg2Rad * startAngle)) * radius;
        hand.Movable.localPosition = src;
        NextSwipe();
    }

    /// <summary>
    /// Each call moves the hand to the point at angleDst, then advances the angle by 180 ± 60
    /// degrees so the next sweep heads roughly to the opposite side. The first sweep goes from
    /// (130, -80) to (-20, -80), and at HandSpeed 500 those 150 units take 0.3 s. Completion calls
    /// this method again, and the chain stops once Cleanup sets hand to null.
    /// </summary>
    private void NextSwipe() {
        dst = offset + new Vector3(Mathf.Cos(Mathf.Deg2Rad * angleDst), Mathf.Sin(Mathf.Deg2Rad * angleDst)) * radius;
        angleDst += (180f + Random.Range(-60f, 60f));

        if (hand != null) {
            Tween tw = hand.Movable.DOLocalMove(dst, TutorialEntry.HandSpeed, false).SetEase(TutorialEntry.HandEase).SetSpeedBased();
            tw.OnComplete(this.NextSwipe);
            tw.Play();
        }
    }

    protected override void Cleanup(TutorialContext context) {
        unit.AnimRef.enabled = true;

        GlobalBehaviour<ScreenMgrGame>.Instance.Pop();

        GlobalBehaviour<PlayerState>.Instance.DraggingForbidden = false;
        GlobalBehaviour<PlayerState>.Instance.DraggingAllowed = true;

        GlobalBehaviour<BulletMgr>.Instance.OnShoot -= BulletMgr_OnShoot;

        context.FakeSpriteRef.gameObject.SetActive(false);
        hand.gameObject.SetActive(false);

        hand = null;
    }

    private void BulletMgr_OnShoot() {
        TutorialClosed();
    }

    protected override void Tick(TutorialContext context) {
    }
}

/*
 * Shoots at whatever the fingers swipe across while the component is enabled, and fires at the
 * last touch point on a fixed beat. Enabling starts PlayerAttack and a new gesture. Each drag
 * raycasts the finger position on PlayerAttack.LayerShoot and passes every hit object to
 * ExecuteSwipe. Moving onto a different collider or reversing direction starts a new gesture and
 * resets the timer. Update spawns a fake target at posWorld every 0.5 s of unscaled time, whether
 * or not a finger is down.
 */
using UnityEngine;
using Lean;

public class InputModeShoot : MonoBehaviour, IInputMode {
    private const float timerMax = 0.5f;

    /// <summary>
    /// Last touch or drag position; it is reset to VectorEx.Incorrect on disable, and the timed
    /// shot uses that value until a finger touches again.
    /// </summary>
    private Vector2 posWorld = (Vector2)VectorEx.Incorrect;

    private RaycastHit2D[] hits = new RaycastHit2D[1];

    private Camera camInput;

    private float timer;

    /// <summary>
    /// Last drag direction and last hit collider per finger, indexed by LeanFinger.Index.
    /// </summary>
    private Vector2[] deltasOld;
    private Collider2D[] hitsOld;

    private Vector2[] posStart;

    private PlayerInput inputRef;

    public bool On {
        get { return enabled; }
        set { enabled = value; }
    }

    private void OnEnable() {
        // inputRef comes from Init, so Init must run before the component is enabled.
        inputRef.NextGesture();
        GlobalBehaviour<PlayerAttack>.Instance.StartAttacking();
    }

    private void OnDisable() {
        GlobalBehaviour<PlayerAttack>.Instance.StopAttacking();
        timer = 0.0f;
        posWorld = (Vector2)VectorEx.Incorrect;
        for (int i = 0; i < PlayerInput.FingersMax; ++i) {
            deltasOld[i] = Vector2.zero;
            hitsOld[i] = null;
        }
    }

    private void Update() {
        timer += Time.unscaledDeltaTime;

        if (timer >= timerMax) {
            var fakeTarget = GlobalBehaviour<FakeTargetShootMgr>.Instance.Spawn(posWorld);
            inputRef.ExecuteSwipe(fakeTarget.gameObject);
            GlobalBehaviour<PlayerInput>.Instance.NextGesture();

            // Subtracting keeps the overshoot: if a shot fires at 0.52 s, the next one comes after
            // 0.48 s more.
            timer -= timerMax;
        }
    }

    public void Init(PlayerInput input, Camera camGui) {
        inputRef = input;
        camInput = camGui;

        posStart = new Vector2[PlayerInput.FingersMax];
        deltasOld = new Vector2[PlayerInput.FingersMax];
        hitsOld = new Collider2D[PlayerInput.FingersMax];
    }

    public void OnFingerDown (LeanFinger finger) {
        posWorld = finger.GetWorldPosition(0.0f, camInput);
        posStart[finger.Index] = posWorld;
        deltasOld[finger.Index] = Vector2.zero;
    }

    public void OnFingerUp (LeanFinger finger) {
        deltasOld[finger.Index] = Vector2.zero;
        hitsOld[finger.Index] = null;
    }

    public void OnFingerHeldDown (LeanFinger finger) {
    }

    public void OnFingerDragged (LeanFinger finger) {
        posWorld = finger.GetWorldPosition(0.0f, camInput);

        var hitCount = Physics2D.RaycastNonAlloc(posWorld, Vector2.zero, hits, 0.0f, GlobalBehaviour<PlayerAttack>.Instance.LayerShoot);

        var collider = hitCount > 0 ? hits[0].collider : null;
        var deltaCur = finger.DeltaScreenPosition.normalized;
        // A dot product below 0 means a reversal: moving right (1,0) and then left (-1,0) gives
        // -1. A zero delta normalizes to zero and never counts as a reversal.
        if (collider != hitsOld[finger.Index] || Vector2.Dot(deltaCur, deltasOld[finger.Index]) < 0.0f) {
            inputRef.NextGesture();
            posStart[finger.Index] = posWorld;
            timer = 0.0f;
        }

        for (int i = 0; i < hitCount; ++i) {
            inputRef.ExecuteSwipe(hits[i].collider.gameObject);
        }
        // Remembered per finger so the next drag can detect moving onto a different collider or
        // off one.
        hitsOld[finger.Index] = hitCount > 0 ? hits[0].collider : null;

        deltasOld[finger.Index] = deltaCur;
    }

    public void OnPinch(float pinchRelative) {

    }
}

/*
 * Fires fake targets at the touch point while a finger is down, with a delay between shots that
 * depends on drag speed. Each drag stores the position and that frame's scaled movement as a
 * fraction of screen height. Update waits CurveTime.Evaluate(delta) times 0.2 s between shots, and
 * each shot spawns a target, swipes it and starts a new gesture. Lifting the finger stops shooting
 * until the next press.
 */
using UnityEngine;
using Lean;

public class InputModeShootPointer : MonoBehaviour, IInputMode {
    private const float timerMax = 0.2f;

    private Vector2 posWorld = Vector2.zero;

    [SerializeField]
    private AnimationCurve CurveTime = null;

    private Camera camInput;

    private bool allowShooting;
    private float timer;

    private PlayerInput inputRef;

    /// <summary>
    /// Kept from the last drag event, so holding the finger still keeps the last speed.
    /// </summary>
    private float delta;

    public bool On {
        get { return enabled; }
        set { enabled = value; }
    }

    public void Init(PlayerInput input, Camera camGui) {
        inputRef = input;
        camInput = camGui;
    }

    private void OnEnable() {
        delta = 0.0f;
        inputRef.NextGesture();
        // Shooting is allowed right after enabling, before any touch, at whatever posWorld holds.
        allowShooting = true;
        GlobalBehaviour<PlayerAttack>.Instance.StartAttacking();
    }

    private void OnDisable() {
        GlobalBehaviour<PlayerAttack>.Instance.StopAttacking();
        allowShooting = false;
        timer = 0.0f;
    }

    public void OnFingerDown (LeanFinger finger) {
        posWorld = finger.GetWorldPosition(0.0f, camInput);
        allowShooting = true;
    }

    public void OnFingerDragged (LeanFinger finger) {
        posWorld = finger.GetWorldPosition(0.0f, camInput);

        delta = finger.ScaledDeltaScreenPosition.magnitude;
        delta /= camInput.pixelHeight;
    }

    public void OnFingerHeldDown (LeanFinger finger) {
    }

    public void OnFingerUp (LeanFinger finger) {
        allowShooting = false;
        posWorld = Vector2.zero;
    }

    public void OnPinch(float pinchRelative) {
    }

    private void Update() {
        if (allowShooting) {
            timer += Time.unscaledDeltaTime;

            // Example: a curve value of 0.5 gives a 0.1 s interval; the timer restarts from 0
            // after each shot.
            var timerCur = CurveTime.Evaluate(delta) * timerMax;
            if (timer >= timerCur) {
                var fakeTarget = GlobalBehaviour<FakeTargetShootMgr>.Instance.Spawn(posWorld);
                inputRef.ExecuteSwipe(fakeTarget.gameObject);
                timer = 0.0f;
                GlobalBehaviour<PlayerInput>.Instance.NextGesture();
            }
        }
    }
}

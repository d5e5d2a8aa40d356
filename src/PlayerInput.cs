using UnityEngine;
using Lean;

/// <summary>
/// Routes LeanTouch's finger events to the input mode that is on: one finger shoots, one finger
/// held on an obstacle drags, two fingers cast by gesture. A gesture number lets a swipe attack
/// each target once.
/// </summary>
public class PlayerInput : GlobalBehaviour<PlayerInput> {
    public const int FingersMax = 10;

    [SerializeField]
    private Camera CamInput;
    // InputModeShoot or InputModeShootPointer, whichever the scene gives.
    [SerializeField]
    private MonoBehaviour ModeShoot;
    [SerializeField]
    private InputModeDrag ModeDrag;
    [SerializeField]
    private InputModeCastGesture ModeCastGesture;
    [SerializeField]
    private InputModeCastButton ModeCastButton;
    [SerializeField]
    private FingerTrails TrailsRef;

    private IInputMode modeShoot;
    private IInputMode modeCurrent;
    private int fingersDown;

    private int gesture;

    private void Awake() {
        InitInstance();
    }

    protected override void InitSelf() {
        base.InitSelf();
        modeShoot = (IInputMode)ModeShoot;
        foreach (IInputMode mode in new IInputMode[] { modeShoot, ModeDrag, ModeCastGesture, ModeCastButton }) {
            mode.Init(this, CamInput);
            mode.On = false;
        }
    }

    private void OnEnable() {
        LeanTouch.OnFingerDown += LeanTouch_OnFingerDown;
        LeanTouch.OnFingerDrag += LeanTouch_OnFingerDrag;
        LeanTouch.OnFingerHeldDown += LeanTouch_OnFingerHeldDown;
        LeanTouch.OnFingerUp += LeanTouch_OnFingerUp;
        LeanTouch.OnPinch += LeanTouch_OnPinch;
    }

    private void OnDisable() {
        LeanTouch.OnFingerDown -= LeanTouch_OnFingerDown;
        LeanTouch.OnFingerDrag -= LeanTouch_OnFingerDrag;
        LeanTouch.OnFingerHeldDown -= LeanTouch_OnFingerHeldDown;
        LeanTouch.OnFingerUp -= LeanTouch_OnFingerUp;
        LeanTouch.OnPinch -= LeanTouch_OnPinch;
        SetMode(null);
        fingersDown = 0;
    }

    public void NextGesture() {
        gesture++;
    }

    /// <summary>
    /// Queues the object's target for the basic attack, at most once per gesture.
    /// </summary>
    public void ExecuteSwipe(GameObject obj) {
        var target = obj.GetComponent<Targetable>();
        if (target == null || target.Gesture == gesture) {
            return;
        }
        target.Gesture = gesture;
        GlobalBehaviour<PlayerAttack>.Instance.Attack(target);
    }

    private void SetMode(IInputMode mode) {
        if (modeCurrent == mode) {
            return;
        }
        if (modeCurrent != null) {
            modeCurrent.On = false;
        }
        modeCurrent = mode;
        if (modeCurrent != null) {
            modeCurrent.On = true;
        }
    }

    private IInputMode ModeShootAllowed {
        get { return GlobalBehaviour<PlayerState>.Instance.ShootingAllowed ? modeShoot : null; }
    }

    /// <summary>
    /// A second finger turns casting on; a first one drags when it lands on an obstacle, and
    /// shoots otherwise.
    /// </summary>
    private IInputMode PickMode(LeanFinger finger) {
        var state = GlobalBehaviour<PlayerState>.Instance;
        // A slot's press comes before the fingers' events: while it is dragged, casting by button.
        if (GlobalBehaviour<PlayerSpells>.Instance.DragCursor.gameObject.activeSelf) {
            return ModeCastButton;
        }
        if (!state.InputAllowed) {
            return null;
        }
        if (fingersDown > 1) {
            return state.SpellsAllowed ? ModeCastGesture : null;
        }
        if (state.DraggingAllowed && !state.DraggingForbidden && ModeDrag.CheckHit(finger.GetWorldPosition(0.0f, CamInput))) {
            return ModeDrag;
        }
        return ModeShootAllowed;
    }

    private void LeanTouch_OnFingerDown(LeanFinger finger) {
        fingersDown++;
        // Casting keeps its fingers until they are all lifted.
        if (modeCurrent != (IInputMode)ModeCastGesture && modeCurrent != (IInputMode)ModeCastButton) {
            SetMode(PickMode(finger));
        }
        if (modeCurrent != null) {
            modeCurrent.OnFingerDown(finger);
        }
        TrailsRef.Enable(finger.Index);
        TrailsRef.OnDragged(finger.Index, finger.GetWorldPosition(0.0f, CamInput));
    }

    private void LeanTouch_OnFingerDrag(LeanFinger finger) {
        // A finger that leaves the obstacle before the drag starts goes on as a swipe.
        if (modeCurrent == (IInputMode)ModeDrag && !ModeDrag.IsDragging) {
            SetMode(ModeShootAllowed);
        }
        if (modeCurrent != null) {
            modeCurrent.OnFingerDragged(finger);
        }
        TrailsRef.OnDragged(finger.Index, finger.GetWorldPosition(0.0f, CamInput));
    }

    private void LeanTouch_OnFingerHeldDown(LeanFinger finger) {
        if (modeCurrent != null) {
            modeCurrent.OnFingerHeldDown(finger);
        }
    }

    private void LeanTouch_OnFingerUp(LeanFinger finger) {
        fingersDown--;
        if (modeCurrent != null) {
            modeCurrent.OnFingerUp(finger);
        }
        if (fingersDown <= 0) {
            fingersDown = 0;
            SetMode(null);
        }
        TrailsRef.Disable(finger.Index);
    }

    private void LeanTouch_OnPinch(float pinchRelative) {
        if (modeCurrent != null) {
            modeCurrent.OnPinch(pinchRelative);
        }
    }
}

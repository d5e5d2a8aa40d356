using UnityEngine;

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

    private int gesture;

    public int Gesture {
        get { return gesture; }
    }

    private void Awake() {
        InitInstance();
    }

    public void NextGesture() {
        gesture++;
    }

    public void ExecuteSwipe(GameObject obj) {
        throw new System.NotImplementedException();
    }
}

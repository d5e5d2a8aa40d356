using UnityEngine;

/// <summary>
/// The trail of one finger: shows while enabled; FingerTrails moves it with the finger.
/// </summary>
public class FxFingerTrail : MonoBehaviour {
}

using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

/// <summary>
/// The trail of one finger: shows while enabled; FingerTrails moves it with the finger.
/// </summary>
public class FxFingerTrail : MonoBehaviour {
    [SerializeField]
    private TrailRenderer_Base TrailRef;
    [SerializeField]
    private SpriteRenderer SpriteRef;

    private void OnEnable() {
        TrailRef.Emit = true;
        SpriteRef.enabled = true;
    }

    private void OnDisable() {
        TrailRef.Emit = false;
        SpriteRef.enabled = false;
    }
}

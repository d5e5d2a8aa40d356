using UnityEngine;

/// <summary>
/// The unit flinches for a moment, then walks on, or attacks what stands in front.
/// </summary>
public class UnitStateHit : UnitState {
    [SerializeField]
    private float Duration = 0.3f;

    private float timer;

    private void OnEnable() {
        timer = 0f;
    }

    private void Update() {
        timer += Time.deltaTime * Refs.CtrlRef.TimescaleEffective;
        if (timer < Duration) {
            return;
        }
        Refs.StateMachineRef.ExitState(EUnitStates.Hit);
        Refs.CtrlRef.StartMoving();
        if (Refs.CollisionsRef.IsCollidingRight(Refs.StatsRef.MaskAttack)) {
            Refs.CtrlRef.StartAttacking();
        }
    }
}

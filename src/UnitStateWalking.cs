using UnityEngine;

/// <summary>
/// Moves the unit right at UnitMgr's speed times its controller's timescale.
/// </summary>
public class UnitStateWalking : UnitState {
    // Whether the way was blocked when the unit stopped walking; Idle reads it.
    public bool Blocked;

    private void OnEnable() {
        SetVelocity();
    }

    private void OnDisable() {
        Refs.BodyRef.velocity = Vector2.zero;
        Blocked = Refs.CollisionsRef.IsCollidingRight(Refs.StatsRef.MaskStop);
    }

    /// <summary>
    /// Does nothing while the unit is not walking.
    /// </summary>
    public void SetVelocity() {
        if (!enabled) {
            return;
        }
        UnitMgr mgr = GlobalBehaviour<UnitMgr>.Instance;
        float speed = Refs.IsFriendly ? mgr.SpeedFriendly : mgr.SpeedEnemy;
        Refs.BodyRef.velocity = new Vector2(speed * Refs.CtrlRef.TimescaleEffective, 0f);
    }
}

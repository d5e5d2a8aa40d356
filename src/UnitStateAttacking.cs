using UnityEngine;

/// <summary>
/// On each beat hits what stands in front (an obstacle, the base, a friendly); once nothing does,
/// the unit walks on.
/// </summary>
public class UnitStateAttacking : UnitState {
    [SerializeField]
    private float Beat = 1f;
    [SerializeField]
    private float Damage = 1f;

    private float timer;

    private void OnEnable() {
        timer = 0f;
    }

    private void Update() {
        timer += Time.deltaTime * Refs.CtrlRef.TimescaleEffective;
        if (timer < Beat) {
            return;
        }
        timer -= Beat;
        if (Refs.CollisionsRef.IsCollidingRight(Refs.StatsRef.MaskAttack)) {
            Refs.CollisionsRef.GetHit().GetComponentInParent<Damagable>().ApplyDamage(Damage, EDamageSource.Unit);
        } else {
            Refs.CtrlRef.StopAttacking();
            Refs.CtrlRef.StartMoving();
        }
    }
}

using UnityEngine;

/// <summary>
/// The fireball's (and dynamite's) explosion: damages the aliens within its reach, shows for
/// TimeAlive, then goes back to its pool.
/// </summary>
public class SpellFireballExplosion : SpellEffect {
    /// <summary>
    /// World units at scale 1.
    /// </summary>
    [SerializeField]
    private float Reach = 1.5f;
    [SerializeField]
    private float TimeAlive = 0.5f;

    private float timer;

    public override void OnSpawned() {
        base.OnSpawned();
        timer = 0f;
        transform.localScale = Vector3.one * scale;
        UnitMgr units = GlobalBehaviour<UnitMgr>.Instance;
        for (int i = units.UsedCount - 1; i >= 0; i--) {
            UnitRefs unit = units.GetUsed(i);
            if (unit.IsAlien && !unit.DamagableRef.IsDead && Vector2.Distance(unit.tr.position, transform.position) <= Reach * scale) {
                unit.DamagableRef.ApplyDamage(power, EDamageSource.Explosion);
            }
        }
    }

    private void Update() {
        timer += Time.deltaTime;
        if (timer >= TimeAlive) {
            PoolMe();
        }
    }
}

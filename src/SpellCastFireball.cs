using UnityEngine;

/// <summary>
/// Fireball: the level's Projectiles explosions, the first at the cursor and the rest within
/// Spread of it. An explosion's power is its damage, here the level's Damage (the dynamite's is
/// 5); the cast's power has no role.
/// </summary>
public class SpellCastFireball : SpellCastBase {
    [SerializeField]
    private float Scale = 1f;
    [SerializeField]
    private float Spread = 1f;

    public override void Cast(Vector3 pos, float power) {
        float damage = SpellValue(SpellBook.FireballId, false);
        for (int i = (int)SpellValue(SpellBook.FireballId, true); i > 0; i--) {
            Vector3 at = i == 1 ? pos : pos + (Vector3)(Random.insideUnitCircle * Spread);
            GlobalBehaviour<SpellEffectMetaMgr>.Instance.GetAndAddPool<SpellFireballExplosion>().Spawn(at, damage, Scale);
        }
    }
}

using UnityEngine;

/// <summary>
/// Fireball: an explosion at the cursor.
/// </summary>
public class SpellCastFireball : SpellCastBase {
    [SerializeField]
    private float Scale = 1f;

    public override void Cast(Vector3 pos, float power) {
        GlobalBehaviour<SpellEffectMetaMgr>.Instance.GetAndAddPool<SpellFireballExplosion>().Spawn(pos, power, Scale);
    }
}

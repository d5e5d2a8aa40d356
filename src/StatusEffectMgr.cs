using UnityEngine;

/// <summary>
/// Pool of one kind of status effect (made by StatusEffectMetaMgr).
/// </summary>
public class StatusEffectMgr : MonoBehaviour {
    private Pool<StatusEffect> pool;

    public void Init(StatusEffect prefab) {
        pool = new Pool<StatusEffect>(prefab, transform);
    }

    public StatusEffect Spawn(UnitRefs unit) {
        StatusEffect effect = pool.Get(true);
        effect.Mgr = this;
        effect.OnSpawned();
        effect.Apply(unit);
        return effect;
    }

    public void Recycle(StatusEffect effect) {
        pool.Recycle(effect);
    }
}

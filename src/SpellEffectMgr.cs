using UnityEngine;

/// <summary>
/// Pool of one kind of spell effect (made by SpellEffectMetaMgr).
/// </summary>
public class SpellEffectMgr : FxMgr {
    public SpellEffect Spawn(Vector3 pos, float power, float scale) {
        SpellEffect effect = (SpellEffect)Get(pos);
        effect.Setup(power, scale);
        effect.OnSpawned();
        return effect;
    }
}

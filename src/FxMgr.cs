using UnityEngine;

/// <summary>
/// Pool of one kind of effect (made by FxMetaMgr or SpellEffectMetaMgr).
/// </summary>
public class FxMgr : MonoBehaviour {
    private Pool<Fx> pool;

    public void Init(Fx prefab) {
        pool = new Pool<Fx>(prefab, transform);
    }

    public Fx Spawn(Vector3 pos) {
        Fx fx = Get(pos);
        fx.OnSpawned();
        return fx;
    }

    /// <summary>
    /// Hands the effect out still inactive at pos; the caller calls its OnSpawned.
    /// </summary>
    protected Fx Get(Vector3 pos) {
        Fx fx = pool.Get(true);
        fx.Mgr = this;
        fx.transform.position = pos;
        return fx;
    }

    public void Recycle(Fx fx) {
        pool.Recycle(fx);
    }
}

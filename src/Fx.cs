using UnityEngine;

/// <summary>
/// A pooled visual effect; PoolMe hands it back to the FxMgr that spawned it.
/// </summary>
public class Fx : MonoBehaviour, IPoolable {
    [HideInInspector]
    public FxMgr Mgr;

    public void PoolMe() {
        Mgr.Recycle(this);
    }

    public virtual void OnCreated() {
    }

    public virtual void OnUnpooled() {
    }

    public virtual void OnSpawned() {
        gameObject.SetActive(true);
    }

    public virtual void OnPooled() {
    }
}

using UnityEngine;

/// <summary>
/// The pooled unit. UnitMgr hands it out inactive and calls OnSpawned once Refs is set up.
/// </summary>
public class UnitPoolable : MonoBehaviour, IPoolable {
    public UnitRefs Refs;

    [HideInInspector]
    public bool OnBattlefield;

    public void PoolMe() {
        GlobalBehaviour<UnitMgr>.Instance.Recycle(this);
    }

    public void OnCreated() {
    }

    public void OnUnpooled() {
    }

    /// <summary>
    /// Wakes the unit with its stats' health and layer and starts it walking.
    /// </summary>
    public void OnSpawned() {
        throw new System.NotImplementedException();
    }

    public void OnPooled() {
        OnBattlefield = false;
    }
}

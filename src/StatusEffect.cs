using UnityEngine;

/// <summary>
/// An effect on a unit. Pooled ones come from a StatusEffectMgr and go back to it on Remove.
/// </summary>
public class StatusEffect : MonoBehaviour, IPoolable {
    [HideInInspector]
    public StatusEffectMgr Mgr;

    protected UnitRefs owner;

    public virtual void Apply(UnitRefs unit) {
        owner = unit;
        unit.StatusRef.Add(this);
    }

    public virtual void Remove() {
        owner.StatusRef.Remove(this);
        owner = null;
        if (Mgr != null) {
            Mgr.Recycle(this);
        }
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

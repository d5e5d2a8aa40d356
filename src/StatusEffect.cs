using UnityEngine;

/// <summary>
/// An effect on a unit, carried along under it. It comes from a StatusEffectMgr and goes back to
/// it on Remove.
/// </summary>
public class StatusEffect : MonoBehaviour, IPoolable {
    [HideInInspector]
    public StatusEffectMgr Mgr;

    protected UnitRefs owner;

    /// <summary>
    /// Time since Apply, for the effects that last or act on a beat.
    /// </summary>
    protected float timer;

    public virtual void Apply(UnitRefs unit) {
        owner = unit;
        timer = 0f;
        unit.StatusRef.Add(this);
        transform.SetParent(unit.tr, false);
    }

    public virtual void Remove() {
        owner.StatusRef.Remove(this);
        owner = null;
        transform.SetParent(Mgr.transform, false);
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

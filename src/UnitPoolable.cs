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
    /// Wakes the unit with its stats' health, layer and look, clears what a former life left
    /// (flight pose, run, freeze) and starts it walking.
    /// </summary>
    public void OnSpawned() {
        gameObject.layer = Refs.StatsRef.Layer;
        Refs.SpriteRef.sprite = Resources.Load<Sprite>(Refs.StatsRef.name);
        Refs.tr.rotation = Quaternion.identity;
        Refs.ShadowRef.RenderTr.localPosition = Vector3.zero;
        Refs.ColliderRef.enabled = true;
        Refs.DamagableRef.HealthMax = Refs.StatsRef.Health + Refs.DamagableRef.BonusHp;
        Refs.DamagableRef.Health = Refs.DamagableRef.HealthMax;
        Refs.DamagableRef.ResetState();
        Refs.CtrlRef.ResetState();
        Refs.StateMachineRef.ExitState(EUnitStates.Dead);
        Refs.CtrlRef.TimescaleBase = 1f;
        Refs.CtrlRef.TimescaleFreeze = 1f;
        Refs.CtrlRef.TimeScaleKnock = 1f;
        OnBattlefield = true;
        gameObject.SetActive(true);
        Refs.CtrlRef.StartMoving();
    }

    public void OnPooled() {
        OnBattlefield = false;
        Refs.StatusRef.RemoveAll();
    }
}

/// <summary>
/// Shows the boss's health on the boss bar (UnitMgr.BossHpVisible, BossHpChanged) and puts the
/// boss's own controller on it.
/// </summary>
public class StatusBoss : StatusEffect {
    private StatusEffect controller;
    private float percent;

    public override void Apply(UnitRefs unit) {
        // The controller goes on first, so that RemoveAll, last first, takes this off before it.
        controller = GlobalBehaviour<StatusEffectMetaMgr>.Instance.GetAndAddPool<BossController>().Spawn(unit);
        base.Apply(unit);
        percent = 1f;
        GlobalBehaviour<UnitMgr>.Instance.BossHpVisible();
    }

    private void Update() {
        float now = owner.DamagableRef.Health / owner.DamagableRef.HealthMax;
        if (now != percent) {
            percent = now;
            GlobalBehaviour<UnitMgr>.Instance.BossHpChanged(now);
        }
    }

    public override void Remove() {
        GlobalBehaviour<UnitMgr>.Instance.BossHpChanged(owner.DamagableRef.Health / owner.DamagableRef.HealthMax);
        controller.Remove();
        base.Remove();
    }
}

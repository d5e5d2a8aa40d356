/// <summary>
/// Shows the boss's health on the boss bar (UnitMgr.BossHpVisible, BossHpChanged).
/// </summary>
public class StatusBoss : StatusEffect {
    public override void Apply(UnitRefs unit) {
        throw new System.NotImplementedException();
    }
}

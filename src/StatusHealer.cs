/// <summary>
/// Heals the other aliens now and then (UnitMgr.HealEnemies).
/// </summary>
public class StatusHealer : StatusEffect {
    public override void Apply(UnitRefs unit) {
        throw new System.NotImplementedException();
    }
}

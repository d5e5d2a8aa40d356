/// <summary>
/// The mega boss spawns aliens beside it now and then.
/// </summary>
public class StatusReproductionBoss : StatusEffect {
    public override void Apply(UnitRefs unit) {
        throw new System.NotImplementedException();
    }
}

/// <summary>
/// The mini boss spawns aliens beside it now and then.
/// </summary>
public class StatusReproductionMiniBoss : StatusEffect {
    public override void Apply(UnitRefs unit) {
        throw new System.NotImplementedException();
    }
}

/// <summary>
/// The heal shown on a unit healed by a healer.
/// </summary>
public class StatusHeal : StatusEffect {
    public override void Apply(UnitRefs unit) {
        throw new System.NotImplementedException();
    }
}

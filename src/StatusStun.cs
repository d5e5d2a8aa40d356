/// <summary>
/// Stops the unit for a while (an alien's stun on a friendly).
/// </summary>
public class StatusStun : StatusEffect {
    public override void Apply(UnitRefs unit) {
        throw new System.NotImplementedException();
    }
}

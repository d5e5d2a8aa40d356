/// <summary>
/// A part that changes a unit while applied to it (status effects, the boss's own controller).
/// </summary>
public interface IUnitMod {
    void Apply(UnitRefs unit);
    void Remove();
}

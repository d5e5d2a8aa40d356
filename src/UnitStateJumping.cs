/// <summary>
/// The flight of a unit thrown by an explosion (UnitExploded).
/// </summary>
public class UnitStateJumping : UnitState {
    public float Damage;
}

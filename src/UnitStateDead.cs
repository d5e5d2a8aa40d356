/// <summary>
/// The dead unit is pooled after a moment unless DontAutoPool.
/// </summary>
public class UnitStateDead : UnitState {
    public bool DontAutoPool;
}

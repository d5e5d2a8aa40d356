/// <summary>
/// Moves the unit right at UnitMgr's speed times its controller's timescale.
/// </summary>
public class UnitStateWalking : UnitState {
    public void SetVelocity() {
        throw new System.NotImplementedException();
    }
}

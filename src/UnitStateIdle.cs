/// <summary>
/// The unit stands. One that stood because something blocked its way walks on once the way is
/// clear: the trigger exit can come while the one in front is still within the ray's reach.
/// </summary>
public class UnitStateIdle : UnitState {
    private bool blocked;

    private void OnEnable() {
        blocked = Refs.CollisionsRef.IsCollidingRight(Refs.StatsRef.MaskStop);
    }

    private void Update() {
        if (blocked && !Refs.CtrlRef.Stopped && !Refs.CollisionsRef.IsCollidingRight(Refs.StatsRef.MaskStop)) {
            Refs.CtrlRef.StartMoving();
        }
    }
}

/// <summary>
/// The unit stands. One that stopped walking, or stands, with its way blocked walks on once the
/// way is clear, even if it cleared before Idle began (the trigger exit comes within the ray's reach).
/// </summary>
public class UnitStateIdle : UnitState {
    private bool blocked;

    private void OnEnable() {
        blocked = Refs.MoveRef.Blocked || Refs.CollisionsRef.IsCollidingRight(Refs.StatsRef.MaskStop);
    }

    private void Update() {
        if (blocked && !Refs.CtrlRef.Stopped && !Refs.CollisionsRef.IsCollidingRight(Refs.StatsRef.MaskStop)) {
            Refs.CtrlRef.StartMoving();
        }
    }
}

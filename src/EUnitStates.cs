/// <summary>
/// The unit's six states, in the order of UnitStateMachine.StateRefs; COUNT means no state yet.
/// </summary>
public enum EUnitStates {
    Idle,
    Walking,
    Hit,
    Jumping,
    Attacking,
    Dead,
    COUNT
}

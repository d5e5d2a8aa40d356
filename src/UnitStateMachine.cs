using UnityEngine;

/// <summary>
/// Keeps one of the unit's state behaviours enabled; StateRefs is indexed by EUnitStates.
/// StateCurrent is the state last entered: exiting it leaves the unit without one until the next
/// EnterState (UnitController turns such a unit Idle).
/// </summary>
public class UnitStateMachine : MonoBehaviour {
    [SerializeField]
    private UnitRefs Refs;

    public UnitState[] StateRefs = new UnitState[(int)EUnitStates.COUNT];

    private EUnitStates stateCurrent = EUnitStates.COUNT;

    public event GameEvent<EUnitStates> OnStateChanged;

    public EUnitStates StateCurrent {
        get { return stateCurrent; }
    }

    /// <summary>
    /// A dead unit takes no other state until its Dead state is exited (on respawn), and a flying
    /// one only Dead.
    /// </summary>
    public void EnterState(EUnitStates state) {
        if (StateRefs[(int)EUnitStates.Dead].enabled || (StateRefs[(int)EUnitStates.Jumping].enabled && state != EUnitStates.Dead)) {
            return;
        }
        if (state == stateCurrent && StateRefs[(int)state].enabled) {
            return;
        }
        for (int i = 0; i < StateRefs.Length; i++) {
            if (i != (int)state) {
                StateRefs[i].enabled = false;
            }
        }
        stateCurrent = state;
        StateRefs[(int)state].enabled = true;
        Refs.SoundRef.PlaySound(state);
        if (OnStateChanged != null) {
            OnStateChanged(state);
        }
    }

    public void ExitState(EUnitStates state) {
        StateRefs[(int)state].enabled = false;
    }
}

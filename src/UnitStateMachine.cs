using UnityEngine;

/// <summary>
/// Keeps one of the unit's state behaviours enabled; StateRefs is indexed by EUnitStates.
/// </summary>
public class UnitStateMachine : MonoBehaviour {
    public UnitState[] StateRefs = new UnitState[(int)EUnitStates.COUNT];

    private EUnitStates stateCurrent = EUnitStates.COUNT;

    public event GameEvent<EUnitStates> OnStateChanged;

    public EUnitStates StateCurrent {
        get { return stateCurrent; }
    }

    public void EnterState(EUnitStates state) {
        throw new System.NotImplementedException();
    }

    public void ExitState(EUnitStates state) {
        throw new System.NotImplementedException();
    }
}

using UnityEngine;

/// <summary>
/// One state of a unit: enabled while the state lasts.
/// </summary>
public abstract class UnitState : MonoBehaviour {
    [SerializeField]
    protected UnitRefs Refs;
}

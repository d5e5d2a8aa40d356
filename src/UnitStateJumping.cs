using UnityEngine;

/// <summary>
/// The flight of a unit thrown by an explosion (UnitExploded); it lies dead once it lands.
/// </summary>
public class UnitStateJumping : UnitState {
    public float Damage;

    [SerializeField]
    private UnitExploded ExplodedRef;

    private void OnEnable() {
        Refs.gameObject.layer = Layers.Jumping;
        ExplodedRef.StartMoving(Damage);
    }

    private void Update() {
        // The landing hands auto pooling back.
        if (!Refs.DeadRef.DontAutoPool) {
            Refs.StateMachineRef.EnterState(EUnitStates.Dead);
        }
    }

    private void OnDisable() {
        ExplodedRef.enabled = false;
    }
}

using UnityEngine;

/// <summary>
/// The dead unit is pooled after a moment unless DontAutoPool.
/// </summary>
public class UnitStateDead : UnitState {
    public bool DontAutoPool;

    [SerializeField]
    private float PoolDelay = 1f;

    private float timer;

    private void OnEnable() {
        timer = 0f;
        Refs.gameObject.layer = Layers.Dead;
        Refs.StatusRef.RemoveAll();
    }

    private void Update() {
        timer += Time.deltaTime;
        if (timer >= PoolDelay && !DontAutoPool) {
            Refs.PoolableRef.PoolMe();
        }
    }
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The puff of a broken obstacle; plays once, then goes back to its pool.
/// </summary>
public class FxPuff : Fx {
    [SerializeField]
    private float Duration = 0.5f;

    public override void OnSpawned() {
        base.OnSpawned();
        StartCoroutine(Play());
    }

    private IEnumerator Play() {
        yield return new WaitForSeconds(Duration);
        PoolMe();
    }
}

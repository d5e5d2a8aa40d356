/*
 * Spawns pooled fake targets, each moved to the given world position first.
 */
using UnityEngine;

public class FakeTargetShootMgr : PoolBehaviour<FakeTargetShootMgr, FakeTargetShoot> {
    public FakeTargetShoot Spawn(Vector3 pos) {
        FakeTargetShoot target = pool.Get();
        target.transform.position = pos;
        return target;
    }
}

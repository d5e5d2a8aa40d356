using UnityEngine;

public class FakeTargetShootMgr : PoolBehaviour<FakeTargetShootMgr, FakeTargetShoot> {
    public FakeTargetShoot Spawn(Vector3 pos) {
        FakeTargetShoot target = pool.Get(true);
        target.transform.position = pos;
        target.OnSpawned();
        return target;
    }
}

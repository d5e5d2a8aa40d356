/// <summary>
/// Pooled point target a bullet flies to; it counts as dead once back in its pool.
/// </summary>
public class FakeTargetShoot : Targetable, IPoolable {
    public override bool IsDead {
        get { return !gameObject.activeSelf; }
    }

    public void PoolMe() {
        GlobalBehaviour<FakeTargetShootMgr>.Instance.Recycle(this);
    }

    public void OnCreated() {
    }

    public void OnUnpooled() {
    }

    public void OnPooled() {
    }
}

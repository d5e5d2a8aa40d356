using UnityEngine;

/// <summary>
/// Singleton manager holding a pool of clones of Prefab, parented under itself.
/// </summary>
public class PoolBehaviour<TMgr, TItem> : GlobalBehaviour<TMgr>
    where TMgr : MonoBehaviour
    where TItem : MonoBehaviour, IPoolable
{
    [SerializeField]
    protected TItem Prefab;

    protected Pool<TItem> pool;

    public int UsedCount
    {
        get { return pool.Used.Count; }
    }

    protected virtual void Awake()
    {
        InitInstance();
    }

    protected override void InitSelf()
    {
        base.InitSelf();
        pool = new Pool<TItem>(Prefab, transform);
    }

    public void Recycle(TItem item)
    {
        pool.Recycle(item);
    }
}

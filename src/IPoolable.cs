/// <summary>
/// Hooks a pool calls: OnCreated once after cloning, OnUnpooled when handed out, OnPooled when
/// taken back. OnSpawned is called by the manager once the item is set up.
/// </summary>
public interface IPoolable
{
    void OnCreated();
    void OnUnpooled();
    void OnSpawned();
    void OnPooled();
}

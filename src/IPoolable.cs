/// <summary>
/// Hooks a pool calls: OnCreated once after cloning, OnUnpooled when handed out, OnPooled when
/// taken back.
/// </summary>
public interface IPoolable
{
    void OnCreated();
    void OnUnpooled();
    void OnPooled();
}

/// <summary>
/// Objects exposing an Inited flag that can be read and set.
/// </summary>
public interface IGlobal
{
    bool Inited { get; set; }
}

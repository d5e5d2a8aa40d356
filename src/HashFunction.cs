/// <summary>
/// A seeded hash of several ints; the same inputs always give the same value.
/// </summary>
public abstract class HashFunction
{
}

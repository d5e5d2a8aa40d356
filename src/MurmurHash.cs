/// <summary>
/// MurmurHash3 (32 bit) over a list of ints.
/// </summary>
public class MurmurHash : HashFunction
{
    private readonly uint seed;

    public MurmurHash(int seed)
    {
        // The cast keeps the seed's bits, so a negative seed gives a large uint.
        this.seed = (uint)seed;
    }

    public uint GetHash(params int[] data)
    {
        uint h = seed;
        for (int i = 0; i < data.Length; i++)
        {
            uint k = (uint)data[i];
            k *= 0xcc9e2d51;
            // Rotates k left by 15 bits.
            k = (k << 15) | (k >> 17);
            k *= 0x1b873593;
            h ^= k;
            h = (h << 13) | (h >> 19);
            h = h * 5 + 0xe6546b64;
        }
        // Mixes in the input length in bytes, four per int.
        h ^= (uint)(data.Length * 4);
        // The final shifts and multiplies spread every bit across the hash.
        h ^= h >> 16;
        h *= 0x85ebca6b;
        h ^= h >> 13;
        h *= 0xc2b2ae35;
        h ^= h >> 16;
        return h;
    }
}

using System.Collections.Generic;

/// <summary>
/// Weighted random pick: an item's chance is its weight over the sum of weights.
/// </summary>
public class RandomTable<T>
{
    private readonly List<T> items = new List<T>();
    private readonly List<float> weights = new List<float>();
    private float total;
    private System.Random rng;

    public RandomTable()
    {
        rng = new System.Random();
    }

    public RandomTable(int seed)
    {
        rng = new System.Random(seed);
    }

    public void Add(T item, float weight)
    {
        if (weight <= 0f)
        {
            return;
        }
        items.Add(item);
        weights.Add(weight);
        total += weight;
    }

    public T Get()
    {
        return Get(default(T));
    }

    /// <summary>
    /// Returns fallback when the table holds nothing to pick.
    /// </summary>
    public T Get(T fallback)
    {
        if (items.Count == 0)
        {
            return fallback;
        }
        double roll = rng.NextDouble() * total;
        for (int i = 0; i < items.Count; i++)
        {
            roll -= weights[i];
            if (roll < 0)
            {
                return items[i];
            }
        }
        return items[items.Count - 1];
    }

    /// <summary>
    /// Empties the table and restarts its random stream from seed.
    /// </summary>
    public void Clear(int seed)
    {
        items.Clear();
        weights.Clear();
        total = 0f;
        rng = new System.Random(seed);
    }

    /// <summary>
    /// Takes the other table's items and weights; keeps its own random stream.
    /// </summary>
    public void CopyFrom(RandomTable<T> other)
    {
        items.Clear();
        weights.Clear();
        items.AddRange(other.items);
        weights.AddRange(other.weights);
        total = other.total;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which rails a wave may use, by its rail count, and the patterns its units arrive in.
/// </summary>
public class UnitSequences : ScriptableObject
{
    /// <summary>
    /// Mask i is for i + 1 rails: one character a rail, 'x' where the rail is used.
    /// </summary>
    [SerializeField]
    private string[] Masks;

    [SerializeField]
    private string[] Patterns;

    private List<bool[]> railMasks;
    private List<UnitSequence> sequences;

    public List<bool[]> RailMasks
    {
        get
        {
            if (railMasks == null)
            {
                railMasks = new List<bool[]>();
                foreach (string mask in Masks)
                {
                    bool[] rails = new bool[mask.Length];
                    for (int i = 0; i < mask.Length; i++)
                    {
                        rails[i] = mask[i] == 'x';
                    }
                    railMasks.Add(rails);
                }
            }
            return railMasks;
        }
    }

    public UnitSequence GetRandom(System.Random rng)
    {
        if (sequences == null)
        {
            sequences = new List<UnitSequence>();
            foreach (string pattern in Patterns)
            {
                sequences.Add(new UnitSequence(pattern));
            }
        }
        return sequences[rng.Next(sequences.Count)];
    }
}

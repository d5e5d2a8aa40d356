/*
 * Holds one generated wave: units in spawn order, counts, the allowed rail mask and seeded random
 * sources for later placement.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class WaveDataGenerated
{
    public WaveData Stats;
    public List<UnitInstance> Units;
    public int PrespawnNum = -1;
    public int EnemyNum = -1;
    public int FriendlyNum = -1;
    public bool[] RailMask;

    public RandomTable<UnitStats> TableRandom;
    public Random RngBarrierPosition;
    public HashFunction RngTiles;

    public float HealthSum;
    public int TickMin;

    public void Load(ref Queue<UnitInstance> unitsToSpawn)
    {
        // The caller's queue is reused and cleared, or created sized to the unit count if null;
        // Units itself stays unchanged.
        if (unitsToSpawn == null)
        {
            unitsToSpawn = new Queue<UnitInstance>(Units.Count);
        }
        else
        {
            unitsToSpawn.Clear();
        }

        for (int i = 0; i < Units.Count; i++)
        {
            unitsToSpawn.Enqueue(Units[i]);
        }
    }
}

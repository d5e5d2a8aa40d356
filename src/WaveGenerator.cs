/*
 * Builds a WaveDataGenerated from a theme and wave settings. GenerateWave reseeds its weighted
 * tables and random streams, lays out the unit list in a fixed order (prespawned friendlies,
 * prespawned catchers, wave enemies with mods applied, then friendlies inserted among the
 * non-prespawned units, then any boss), and finally fills in tick and rail for each unit by
 * repeatedly stamping random rail sequences. The table and random fields are instance state reused
 * across calls, so each call overwrites what the last one set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WaveGenerator
{
    const int sequenceGap = 1;

    UnitSequences SequenceData;

    RandomTable<UnitStats> tableEnemies;
    RandomTable<UnitStats> tableFriendlies;
    System.Random RngUnitMod;
    System.Random RngUnitSequence;
    System.Random RngUnitPrespawn;

    MurmurHash hasher;

    public WaveGenerator(UnitSequences sequences)
    {
        SequenceData = sequences;

        tableEnemies = new RandomTable<UnitStats>(0);
        tableFriendlies = new RandomTable<UnitStats>(0);

        // Fixed seed; each stream in GenerateWave hashes level id, wave id and its own salt with
        // it.
        hasher = new MurmurHash(123456789);
    }
    
    struct UnitPos
    {
        public int Tick;
        public int Rail;

        public UnitPos(int t, int r)
        {
            Tick = t;
            Rail = r;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            UnitPos p = (UnitPos)obj;
            return (Tick == p.Tick) && (Rail == p.Rail);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Every random stream except the mini boss rail is seeded from level id, wave id and a fixed
    /// salt, so the same level and wave rebuild the same table contents, rail patterns, mods,
    /// friendly positions, barriers and tiles.
    /// </summary>
    public WaveDataGenerated GenerateWave(LevelTheme theme, WaveData wave, int levelId, int waveId)
    {
        WaveDataGenerated gen = new WaveDataGenerated();

        tableEnemies.Clear((int)hasher.GetHash(levelId, waveId, 0));
        tableFriendlies.Clear((int)hasher.GetHash(levelId, waveId, 1));

        gen.TableRandom = new RandomTable<UnitStats>((int)hasher.GetHash(levelId, waveId, 3));
        var RngUnitEffect = new System.Random((int)hasher.GetHash(levelId, waveId, 4));
        RngUnitSequence = new System.Random((int)hasher.GetHash(levelId, waveId, 5));
        gen.RngBarrierPosition = new System.Random((int)hasher.GetHash(levelId, waveId, 6));
        gen.RngTiles = new MurmurHash((int)hasher.GetHash(levelId, waveId, 7));
        RngUnitMod = new System.Random((int)hasher.GetHash(levelId, waveId, 8));
        RngUnitPrespawn = new System.Random((int)hasher.GetHash(levelId, waveId, 9));

        gen.Stats = wave; 
        tableEnemies.Add(theme.StatsEnemy[0], wave.EnemySlot0);
        tableEnemies.Add(theme.StatsEnemy[1], wave.EnemySlot1);
        tableEnemies.Add(theme.StatsEnemy[2], wave.EnemySlot2);
        tableEnemies.Add(theme.StatsEnemy[3], wave.EnemySlot3);

        // Enemy 0 alone only when no slot has weight.
        if (wave.EnemySlot0 + wave.EnemySlot1 + wave.EnemySlot2 + wave.EnemySlot3 <= 0)
        {
             gen.TableRandom.Add(theme.StatsEnemy[0], 1);
        }
        else
        {
             gen.TableRandom.CopyFrom(tableEnemies);
        }

        tableFriendlies.Add(theme.StatsFriendly[0], wave.FriendSlot0);
        if (theme.StatsFriendly.Length > 1)
        {
            tableFriendlies.Add(theme.StatsFriendly[1], wave.FriendSlot1);
        }

        // RailNum picks a mask index: 3 rails gives index 2, clamped to the masks that exist, so 0
        // or less gives index 0.
        int wavesAvailable = wave.RailNum - 1;
        wavesAvailable = Mathf.Clamp(wavesAvailable, 0, SequenceData.RailMasks.Count - 1);
        gen.RailMask = SequenceData.RailMasks[wavesAvailable];

        // Both counts use FriendlyPrespawnNum as the bound: with 2, each is 0 to 2, so up to 4
        // prespawned units.
        int preSpawnEnemies = RngUnitPrespawn.Next(0, wave.FriendlyPrespawnNum + 1);
        int preSpawnFriends = RngUnitPrespawn.Next(0, wave.FriendlyPrespawnNum + 1);

        int preSpawnNum = preSpawnEnemies + preSpawnFriends;
        // Totals include the prespawned units of each side.
        gen.EnemyNum = wave.EnemyNum + preSpawnEnemies;
        gen.FriendlyNum = wave.FriendlyNum + preSpawnFriends;

        gen.PrespawnNum = preSpawnNum;
        int allUnits = wave.EnemyNum + wave.FriendlyNum + preSpawnNum;

        // One extra slot leaves room for a boss.
        gen.Units = new List<UnitInstance>(allUnits + 1);

        int tickMin = int.MaxValue;
        // PRESPAWN UNITS (in case they are needed)
        if (preSpawnNum > 0)
        {
            GeneratePrespawn(gen, theme, preSpawnFriends, preSpawnEnemies, ref tickMin);
        }

        for (int i = 0; i < wave.EnemyNum; i++)
        {
            gen.Units.Add(new UnitInstance(tableEnemies.Get(), -1, -1, null, EUnitType.Normal, 0));
        }
        // The wave's own enemies, after the prespawn block.
        for (int i = 0; i < wave.EnemyNum; i++)
        {
            // Summed before friendlies are inserted, while the enemies still occupy exactly the
            // indices after the prespawn block.
            gen.HealthSum += gen.Units[preSpawnNum + i].StatsRef.Health;
        }
        SetUnitMods(gen, preSpawnNum);

        
        for (int i = 0; i < wave.FriendlyNum; i++)
        {
            // The upper bound is exclusive, so unless there are no enemies a friendly never lands
            // last: with 2 prespawned and 5 enemies, the first goes in at index 2 to 6.
            int insertId = RngUnitEffect.Next(preSpawnNum, gen.Units.Count);
            UnitInstance unit = new UnitInstance(tableFriendlies.Get(), -1, -1, null, EUnitType.Normal, 0);
            unit.Friendly = true;
            gen.Units.Insert(insertId, unit);
        }

        if (!string.IsNullOrEmpty(wave.BossType))
        {
            if (wave.BossType == "Big")
            {
                Type [] effects = { typeof(StatusBoss), typeof(StatusReproductionBoss) };
                // The boss rail is fixed at 3; the last argument grows by 10 every four levels,
                // e.g. level 9 gives 10 * 2 = 20.
                gen.Units.Add(new UnitInstance(theme.StatsBoss, 3, -1, effects, EUnitType.MegaBoss, 10 * (levelId / 4)));
            }
            else
            {
                var t = new Type[] { typeof(StatusHealer), typeof(StatusBoss), typeof(StatusReproductionMiniBoss) };
                // Integer Range excludes the upper bound, so the rail is 2 or 3.
                var rail = UnityEngine.Random.Range(2, 4);  // not center
                // Level 12 gives 10 + 5 * 2 = 20 for the last argument.
                gen.Units.Add(new UnitInstance(tableEnemies.Get(), rail, -1, t, EUnitType.MiniBoss, 10 + 5 * (levelId / 5)));
            }
        }

        int unitIndex = 0;
        int tickId = 0;
        // Each call consumes one sequence; calls repeat until every unit has a tick and rail.
        while (unitIndex < gen.Units.Count)
        {
            SetUnitRails(gen, ref tickId, ref unitIndex, ref tickMin);
        }

        gen.TickMin = tickMin;
        CheckOverlapingUnits(gen, waveId);

        return gen;
    }



    void GeneratePrespawn(WaveDataGenerated wave, LevelTheme theme, int friends, int enemies, ref int tickMin)
    {

        // Friendlies come first, then catchers, both ahead of every other unit.
        for (int i = 0; i < friends; i++)
        {
            UnitInstance unit = new UnitInstance(theme.StatsFriendly[0], -1, -1, null, EUnitType.Normal, 0);
            unit.Friendly = true;
            wave.Units.Add(unit);
        }
        for (int i = 0; i < enemies; i++)
        {
            UnitInstance unit = new UnitInstance(theme.StatsCatcher, -1, -1, null, EUnitType.Normal, 0);
            wave.Units.Add(unit);
        }
        tickMin = 0;
    }

    private void SetUnitMods(WaveDataGenerated wave, int startIndex)
    {
        // Only enemies with a status type can take a mod, so at most that many are modded.
        int eligibleNum = 0;
        for (int i = startIndex; i < wave.Units.Count; i++)
        {
            if (wave.Units[i].StatsRef.Layer == Layers.Enemy && wave.Units[i].StatsRef.StatusType != null)
            {
                eligibleNum++;
            }
        }
        // E.g. ModdedNum 5 with 3 eligible enemies mods 3.
        int effectsNum = Mathf.Min(wave.Stats.ModdedNum, eligibleNum);

        // Loops until that many enemies with a status type are found.
        while (effectsNum > 0)
        {
            int unitId = RngUnitMod.Next(startIndex, wave.Units.Count);
            var unit = wave.Units[unitId];
            if (unit.StatsRef.Layer == Layers.Enemy)
            {
                // Units already given an effect are skipped, so no enemy is counted twice.
                if (unit.EffectTypes == null || unit.EffectTypes.Length == 0)
                {
                    if (unit.StatsRef.StatusType != null)
                    {
                        unit.EffectTypes = new Type[] { unit.StatsRef.StatusType.Type };
                        effectsNum--;
                    }
                }
            }
        }
    }
    
    
    void SetUnitRails(WaveDataGenerated wave,
                      ref int tickStart,
                      ref int unitIndex,
                      ref int tickMin)
    {
        // Sequence cells are indexed [rail, step]; steps are walked from the last column to the
        // first and rails in order, and each positive cell on an allowed rail takes the next unit.
        var sequence = SequenceData.GetRandom(RngUnitSequence);
        int railCount = GlobalBehaviour<RailsMgr>.Instance.Rails.Length;
        int sequenceCount = sequence.Units.GetLength(1);

        for (int i = sequenceCount - 1; i >= 0; i--)
        {
            for (int j = 0; j < railCount; j++)
            {
                bool canUseRail = wave.RailMask[j];
                if (!canUseRail)
                    continue;

                if (sequence.Units[j, i] <= 0) continue;
                if (wave.Units[unitIndex].Tick == -1)
                {
                    // The last column maps to tickStart: with 4 steps, i = 3 gives tickStart and i
                    // = 0 gives tickStart + 3.
                    wave.Units[unitIndex].Tick = tickStart + (sequenceCount - 1 - i);
                    if (wave.Units[unitIndex].Tick < tickMin)
                    {
                        tickMin = wave.Units[unitIndex].Tick;
                    }
                }
                // A preset rail, such as a boss's, is kept, but the unit still uses up this cell.
                if (wave.Units[unitIndex].Rail == -1)
                {
                    wave.Units[unitIndex].Rail = j;
                }

                unitIndex++;
                if (unitIndex >= wave.Units.Count)
                {
                    // Returning here skips advancing tickStart, which matters only for further
                    // calls, and the caller makes none once units run out.
                    return;
                }
            }
        }


        // The next sequence starts one tick after this one ends: 4 steps move tickStart from 0 to
        // 5.
        tickStart += sequenceCount + 1;
    }

    void CheckOverlapingUnits(WaveDataGenerated wave, int waveId)
    {
    }
}

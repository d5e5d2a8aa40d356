using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets up the level, raises OnGameStarted, then runs its waves: each unit spawns off the left
/// edge on its rail at its tick (prespawned ones stand on the field at once). The next wave comes
/// when no enemy of this one is left; after the last the level is completed. In endless mode the
/// level's waves come round again and again, each with more health, until the player loses.
/// </summary>
public class SequenceSpawner : GlobalBehaviour<SequenceSpawner> {
    [SerializeField]
    private float TickTime = 1f;
    [SerializeField]
    private float WavePause = 2f;
    [SerializeField]
    private float EndlessBonusHp = 0.5f;

    public event GameEvent OnGameStarted;

    /// <summary>
    /// The wave being played, with the level's random sources.
    /// </summary>
    public WaveDataGenerated Wave { get; private set; }

    private Queue<UnitInstance> toSpawn;

    private void Awake() {
        InitInstance();
    }

    private void Start() {
        StartCoroutine(Run());
    }

    public bool Over {
        get { return GlobalBehaviour<ScreenMgrGame>.Instance.IsOpened(GlobalBehaviour<ScreenMgrGame>.Instance.ScrCompleted); }
    }

    private IEnumerator Run() {
        // A frame first, so that PlayerState has read the scene args and the listeners are on.
        yield return null;
        LevelMgr level = GlobalBehaviour<LevelMgr>.Instance;
        WaveData[] waves = level.Data.Waves;
        bool endless = GlobalBehaviour<PlayerState>.Instance.Endless;
        WaveGenerator generator = new WaveGenerator(Resources.Load<UnitSequences>("UnitSequences"));
        Wave = generator.GenerateWave(level.Theme, waves[0], level.Level, 0);
        ObstacleMgr obstacles = GlobalBehaviour<ObstacleMgr>.Instance;
        obstacles.Init(Wave.RngBarrierPosition);
        obstacles.SpawnRandom(level.Data.Obstacles, level.Data.Dynamites);
        if (OnGameStarted != null) {
            OnGameStarted();
        }
        for (int waveId = 0; ; waveId++) {
            if (waveId > 0) {
                Wave = generator.GenerateWave(level.Theme, waves[waveId % waves.Length], level.Level, waveId);
            }
            yield return SpawnWave(endless ? EndlessBonusHp * waveId : 0f);
            while (!Over && !GlobalBehaviour<UnitMgr>.Instance.EnemiesDead()) {
                yield return null;
            }
            if (Over) {
                obstacles.RecycleAll();
                yield break;
            }
            if (!endless && waveId == waves.Length - 1) {
                break;
            }
            GlobalBehaviour<UnitMgr>.Instance.RunFriendliesRun();
            yield return new WaitForSeconds(WavePause);
        }
        obstacles.RecycleAll();
        GlobalBehaviour<PlayerState>.Instance.LevelCompleted();
    }

    private IEnumerator SpawnWave(float bonusHp) {
        Wave.Load(ref toSpawn);
        float start = Time.time;
        for (int i = 0; toSpawn.Count > 0; i++) {
            UnitInstance unit = toSpawn.Dequeue();
            bool prespawn = i < Wave.PrespawnNum;
            while (!prespawn && Time.time - start < (unit.Tick - Wave.TickMin) * TickTime) {
                yield return null;
            }
            if (Over) {
                yield break;
            }
            Spawn(unit, prespawn, bonusHp);
        }
    }

    private void Spawn(UnitInstance instance, bool prespawn, float bonusHp) {
        int col = prespawn ? UnityEngine.Random.Range(0, GlobalBehaviour<RailsMgr>.Instance.Columns.Length) : -1;
        UnitRefs unit = GlobalBehaviour<UnitMgr>.Instance.SpawnUnit(instance.StatsRef, instance.UnitType, instance.Rail, col, instance.BonusHealth + bonusHp);
        if (!prespawn) {
            unit.tr.position = new Vector3(GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft - 1f, unit.tr.position.y);
            unit.CtrlRef.StartMoving();
        } else if (unit.IsFriendly) {
            // Friendlies wait on the field for the aliens that come to catch them.
            unit.CtrlRef.Idle();
        }
        if (instance.EffectTypes != null) {
            foreach (Type type in instance.EffectTypes) {
                GlobalBehaviour<StatusEffectMetaMgr>.Instance.GetAndAddPool(type).Spawn(unit);
            }
        }
    }
}

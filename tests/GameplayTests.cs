/*
 * Runs gameplay scenarios on level scenes started the way the map starts them, then advances time
 * and checks units from UnitMgr, screens from ScreenMgrGame, the score and the saved profile.
 * Spawn and Active come from the static import of TestGame. A Profile reloaded from save shows
 * what the game stored, apart from the live profile in memory. Counts of gold, timings and
 * positions follow level 0's waves and unit stats.
 */
using static TestGame;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// These getters read Instance on every use rather than caching it.
    /// </summary>
    static UnitMgr Units => GlobalBehaviour<UnitMgr>.Instance;
    static ScreenMgrGame Screens => GlobalBehaviour<ScreenMgrGame>.Instance;

    // The level starts as the map starts it: with GameplaySceneArgs.
    static void StartLevel(int level, bool endless = false, bool keepSave = false)
    {
        // The replay tests pass keepSave as true so that gold and unlocks carry over from the
        // earlier run.
        TestGame.Start(Scenes.Comic, keepSave);
        GameplaySceneArgs args = GameplaySceneArgs.Create();
        args.Level = level;
        args.Endless = endless;
        SceneManager.LoadScene(Scenes.Gameplay);
        // A scene loaded by SceneManager.LoadScene is ready only on the next frame, so TutorialMgr
        // cannot be found before this frame.
        Engine.Frame();
        // Without level 1's tutorial step, which holds the game until a shot.
        UnityEngine.Object.FindObjectOfType<TutorialMgr>().enabled = false;
        Engine.Frame();
    }

    static List<UnitRefs> Used()
    {
        // Takes a snapshot of the units in use, indices 0 to UsedCount - 1, so that later pooling
        // does not shift the list under a test.
        return Enumerable.Range(0, Units.UsedCount).Select(Units.GetUsed).ToList();
    }

    static Profile SavedProfile()
    {
        // A fresh profile for slot 0, loaded from storage, reports what was saved rather than the
        // live values.
        Profile p = new Profile(0);
        p.Load();
        return p;
    }

    [Fact]
    public void EscapeOpensTheShopFromTheHudAndClosesItAgain()
    {
        StartLevel(0);
        Device.Do("key Escape");
        Engine.Run(1f);
        Assert.True(Screens.IsOnTop(Screens.ScrShop));
        Device.Do("key Escape");
        Engine.Run(1f);
        Assert.True(Screens.IsOnTop(Screens.ScrHud));
    }

    [Fact]
    public void FirstWaveAliensWalkRightAlongTheirRails()
    {
        StartLevel(0);
        Engine.Run(4);
        List<UnitRefs> units = Used();
        Assert.NotEmpty(units);
        float[] rails = GlobalBehaviour<RailsMgr>.Instance.Rails.Select(r => r.Position).ToArray();
        float[] x = units.Select(u => u.tr.position.x).ToArray();
        // One second later each alien has moved 1.5 units right and is still on one of the rail
        // heights.
        Engine.Run(1);
        for (int i = 0; i < units.Count; i++)
        {
            Assert.True(units[i].IsAlien);
            Assert.Equal(EUnitStates.Walking, units[i].StateMachineRef.StateCurrent);
            Assert.Equal(x[i] + 1.5f, units[i].tr.position.x, 2);
            Assert.Contains(units[i].tr.position.y, rails);
        }
    }

    [Fact]
    public void UnguardedBaseBreaksAndTheFirstAlienAtTheEdgeEndsTheGameWithAFifthOfTheGold()
    {
        StartLevel(0);
        Engine.Run(1);
        // On a loss a fifth of the earned gold is kept: 47 / 5 = 9.4, and 9 is both shown and
        // saved.
        GlobalBehaviour<PlayerScore>.Instance.GoldEarned = 47;
        BaseDamagable home = UnityEngine.Object.FindObjectOfType<BaseDamagable>();
        Assert.Equal(10f, home.Health);
        Engine.Run(15);
        Assert.InRange(home.Health, 1f, 9f);
        Assert.False(Screens.IsOpened(Screens.ScrCompleted));
        // Steps frame by frame until the Completed screen opens; the 60-second cap ends the loop
        // if it never does.
        while (!Screens.IsOpened(Screens.ScrCompleted) && Time.time < 60)
        {
            Engine.Frame();
        }
        Assert.True(home.IsDead);
        Assert.Contains(Used(), u => u.tr.position.x >= GlobalBehaviour<ScreenHelper>.Instance.EdgeBase);
        Assert.Equal(9, GlobalBehaviour<PlayerScore>.Instance.GoldEarned);
        Engine.Run(1);
        string screen = Device.Show();
        Assert.Contains("Completed/Title \"Level lost\"", screen);
        Assert.Contains("Completed/Gold \"+9\"", screen);
        Assert.DoesNotContain("Completed/Next", screen);
        Assert.Equal(9, SavedProfile().Gold.Value);
        // A loss unlocks nothing.
        Assert.Equal(0, SavedProfile().LevelUnlocked.Value);
    }

    static void ClearWaves()
    {
        // Kills all enemies every half second until the level completes, with a 120-second cap.
        while (!Screens.IsOpened(Screens.ScrCompleted) && Time.time < 120)
        {
            Engine.Run(0.5f);
            Units.KillEnemies();
        }
    }

    [Fact]
    public void ClearingEveryWaveWinsAndUnlocksTheNextLevelOnlyOnTheFirstWin()
    {
        StartLevel(0);
        ClearWaves();
        int gold = GlobalBehaviour<PlayerScore>.Instance.GoldEarned;
        // Level 0 pays 2 × (4 + 6 + 8) = 36 gold when every wave is cleared.
        Assert.Equal(2 * (4 + 6 + 8), gold);
        Engine.Run(1);
        string screen = Device.Show();
        Assert.Contains("Completed/Title \"Level completed\"", screen);
        Assert.Contains("Completed/Next [button] button", screen);
        Assert.Equal(1, SavedProfile().LevelUnlocked.Value);
        Assert.Equal(gold, SavedProfile().Gold.Value);
        // GetReward(0) reports 50 gold, while the saved gold matches the run's earnings.
        Assert.Equal(50, Active.GetReward(0).Gold);

        StartLevel(0, keepSave: true);
        ClearWaves();
        Assert.Equal(1, SavedProfile().LevelUnlocked.Value);
        // The replay adds the same gold again, 72 in all, but unlocks nothing new.
        Assert.Equal(2 * gold, SavedProfile().Gold.Value);

        // Endless: the waves come round with more health and the level never ends.
        StartLevel(0, endless: true, keepSave: true);
        float healthMax = 0f;
        // 160 half-second steps, 80 seconds in all; DefaultIfEmpty gives 0 when no unit is up, so
        // Max does not throw on an empty list.
        for (int i = 0; i < 160; i++)
        {
            Engine.Run(0.5f);
            healthMax = Mathf.Max(healthMax, Used().Select(u => u.DamagableRef.HealthMax).DefaultIfEmpty().Max());
            Units.KillEnemies();
        }
        Assert.False(Screens.IsOpened(Screens.ScrCompleted));
        Assert.True(healthMax >= 2f);
        Assert.Equal(1, SavedProfile().LevelUnlocked.Value);
    }

    [Fact]
    public void EnduranceCutsDamageAndExplosionsHalfAsMuch()
    {
        StartLevel(0);
        UnitRefs unit = Spawn("Alien4", 0, 0f, 100f);
        // The unit starts at 100 health; a 10-point bullet takes only 3, while the spell and the
        // explosion below each take 8.5.
        unit.DamagableRef.ApplyDamage(10f, EDamageSource.Bullet);
        Assert.Equal(97f, unit.DamagableRef.Health, 3);
        unit.DamagableRef.ApplyDamage(10f, EDamageSource.Spell);
        Assert.Equal(88.5f, unit.DamagableRef.Health, 3);
        Assert.Equal(EUnitStates.Hit, unit.StateMachineRef.StateCurrent);
        unit.DamagableRef.ApplyDamage(10f, EDamageSource.Explosion);
        Assert.Equal(80f, unit.DamagableRef.Health, 3);
        unit.DamagableRef.ApplyDamage(200f, EDamageSource.Bullet);
        Assert.Equal(EUnitStates.Dead, unit.StateMachineRef.StateCurrent);
        Assert.Equal(1, GlobalBehaviour<PlayerScore>.Instance.AliensKilled);
        // One kill of this unit is worth 8 gold.
        Assert.Equal(8, GlobalBehaviour<PlayerScore>.Instance.GoldEarned);
    }

    [Fact]
    public void ExplosionThrowsTheUnitAndItLandsDeadThenIsPooled()
    {
        StartLevel(0);
        UnitRefs unit = Spawn("Alien1", 0, 0f);
        // Even a small explosion throws the unit into the Jumping state and layer, and it does not
        // count as dead while it is in the air.
        unit.DamagableRef.ApplyDamage(3f, EDamageSource.Explosion);
        Engine.Frame();
        Assert.Equal(EUnitStates.Jumping, unit.StateMachineRef.StateCurrent);
        Assert.Equal(Layers.Jumping, unit.gameObject.layer);
        Assert.False(Units.EnemiesDead());
        Engine.Run(1.5f);
        // Halfway through the fall the unit is turned.
        Assert.NotEqual(0f, unit.tr.rotation.z);
        Engine.Run(1.6f);
        // About 3.1 seconds after the blast it has landed dead.
        Assert.Equal(EUnitStates.Dead, unit.StateMachineRef.StateCurrent);
        Assert.Equal(Layers.Dead, unit.gameObject.layer);
        Assert.Equal(1, GlobalBehaviour<PlayerScore>.Instance.AliensKilled);
        Engine.Run(1.1f);
        // About a second after death it is pooled: inactive and no longer in use.
        Assert.False(unit.gameObject.activeSelf);
        Assert.DoesNotContain(unit, Used());
    }

    [Fact]
    public void StopHoldsTheUnitAndASecondStopRestartsItThenItWalksOn()
    {
        StartLevel(0);
        UnitRefs unit = Spawn("Alien1", 0, 0f);
        unit.CtrlRef.Stop(1f);
        Engine.Run(0.5f);
        // The second Stop restarts the hold at 0.5 seconds, so the unit stays put until about 1.5
        // seconds.
        unit.CtrlRef.Stop(1f);
        Engine.Run(0.9f);
        Assert.True(unit.CtrlRef.Stopped);
        Assert.Equal(0f, unit.tr.position.x, 3);
        Engine.Run(0.2f);
        Assert.False(unit.CtrlRef.Stopped);
        Assert.Equal(EUnitStates.Walking, unit.StateMachineRef.StateCurrent);
        Engine.Run(1f);
        // Within one second of walking it covers 1.5 units, plus part of the 0.1 seconds after the
        // release.
        Assert.InRange(unit.tr.position.x, 1.5f, 1.8f);
    }

    [Fact]
    public void AlienStoppedBehindAFlinchingOneWalksOnWhenItsWayClears()
    {
        StartLevel(0);
        // The one behind is stopped by it a few frames before its flinch ends: the way clears before Idle.
        UnitRefs front = Spawn("Alien1", 0, 1f), back = Spawn("Alien1", 0, -0.39f);
        front.CtrlRef.Hit();
        Engine.Run(2f);
        Assert.Equal(EUnitStates.Walking, back.StateMachineRef.StateCurrent);
    }

    [Fact]
    public void SameLevelAndWaveGenerateTheSameUnits()
    {
        StartLevel(0);
        LevelData data = Resources.Load<LevelData>("Levels/Level20");
        UnitSequences seq = Resources.Load<UnitSequences>("UnitSequences");
        // Two generators given the same level data, wave and numbers produce the same units,
        // compared by stats name, side, tick, rail and first effect.
        WaveDataGenerated a = new WaveGenerator(seq).GenerateWave(data.Theme, data.Waves[1], 19, 1);
        WaveDataGenerated b = new WaveGenerator(seq).GenerateWave(data.Theme, data.Waves[1], 19, 1);
        Func<WaveDataGenerated, string> units = w => string.Join(",", w.Units.Select(u => u.StatsRef.name + u.Friendly + u.Tick + "@" + u.Rail + (u.EffectTypes == null ? "" : u.EffectTypes[0].Name)));
        Assert.Equal(units(a), units(b));
        Assert.Equal(a.EnemyNum + a.FriendlyNum, a.Units.Count);
        // Exactly two of the generated units carry effects.
        Assert.Equal(2, a.Units.Count(u => u.EffectTypes != null));
        Assert.All(a.Units, u => Assert.True(u.Tick >= 0 && u.Rail >= 0));
    }

    [Fact]
    public void BossWaveAddsItsBossWithTheBossBar()
    {
        StartLevel(0);
        LevelData data = Resources.Load<LevelData>("Levels/Level10");
        // Wave 3 of this level ends with a MegaBoss on rail 3 with 20 bonus health and two boss
        // statuses.
        WaveDataGenerated wave = new WaveGenerator(Resources.Load<UnitSequences>("UnitSequences")).GenerateWave(data.Theme, data.Waves[3], 9, 3);
        UnitInstance boss = wave.Units.Last();
        Assert.Equal(EUnitType.MegaBoss, boss.UnitType);
        Assert.Equal(3, boss.Rail);
        Assert.Equal(20f, boss.BonusHealth);
        Assert.Equal(new[] { typeof(StatusBoss), typeof(StatusReproductionBoss) }, boss.EffectTypes);

        UnitRefs unit = Units.SpawnUnit(boss.StatsRef, boss.UnitType, boss.Rail, 0, boss.BonusHealth);
        // The unit is spawned by hand, so the boss status is taken from its pool here; the boss
        // bar is checked once it is applied.
        GlobalBehaviour<StatusEffectMetaMgr>.Instance.GetAndAddPool(typeof(StatusBoss)).Spawn(unit);
        Engine.Frame();
        Assert.True(unit.IsBoss);
        Assert.Contains("BossBar bar=100/100", Device.Show());
        unit.DamagableRef.ApplyDamage(28f, EDamageSource.Bullet);
        Engine.Frame();
        Assert.Contains("BossBar bar=90/100", Device.Show());
        Assert.NotNull(unit.GetComponentInChildren<BossController>());
    }

    [Fact]
    public void AlienStunsAFriendlyOnceThenCatchesIt()
    {
        StartLevel(0);
        // The friendly stands idle, and the alien behind it walks into it within half a second.
        UnitRefs friendly = Spawn("Human", 0, 0f);
        friendly.CtrlRef.Idle();
        UnitRefs alien = Spawn("Alien1", 0, -1.5f);
        Engine.Run(0.5f);
        Assert.True(friendly.StatusRef.IsStunned);
        Assert.Equal(EUnitStates.Attacking, alien.StateMachineRef.StateCurrent);
        // Touching again while it is stunned stuns no more.
        alien.ColliderRef.enabled = false;
        Engine.Frame();
        alien.ColliderRef.enabled = true;
        Engine.Frame();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<StatusStun>());
        Engine.Run(1f);
        // A second later the friendly has been caught, and its stun is gone.
        Assert.True(friendly.DamagableRef.IsDead);
        Assert.False(friendly.StatusRef.IsStunned);
    }
}

/*
 * Drives touch input on a replay of level 1 with every spell open, sending "down", "move" and "up"
 * with a finger id and pixel position through Device.Do. The checks read shots, kills and gold
 * from PlayerScore, targets queued in PlayerAttack, finger trails and which mage is drawn. Screen
 * pixel (640, 360) is the middle, on the rail at y 0 where StillAlien stands.
 */
using UnityEngine;
using Xunit;

public class InputTests
{
    static PlayerScore Score => GlobalBehaviour<PlayerScore>.Instance;
    static PlayerAttack Attack => GlobalBehaviour<PlayerAttack>.Instance;

    // Level 1 replayed with every spell open: no tutorial stops the game or locks a mage.
    static void StartLevel()
    {
        // The callback edits the profile before the level starts: level 1 unlocked, the spell
        // tutorial marked done and every spell unlocked.
        TestGame.StartLevel(0, p =>
        {
            p.LevelUnlocked.Value = 1;
            p.TutRunOutOfSpells.Value = true;
            foreach (ObservableBool unlocked in p.SpellsUnlocked)
            {
                unlocked.Value = true;
            }
        });
        // Two frames let the level load and start before input arrives.
        Engine.Frame();
        Engine.Frame();
    }

    // An alien standing still in the middle of the screen, on the rail at y 0 (screen y 360).
    static UnitRefs StillAlien()
    {
        UnitRefs unit = TestGame.Spawn("Alien1", 1, 0f);
        // A 30-second hold keeps the alien still for longer than any test here runs.
        unit.CtrlRef.Stop(30f);
        return unit;
    }

    // The finger goes down above the alien and crosses it downwards and back up, times times.
    static void SwipeAcross(int times)
    {
        // The finger starts 100 pixels above the alien, and each pass crosses y 360 twice, down
        // and back up.
        Device.Do("down 0 640 460");
        for (int i = 0; i < times; i++)
        {
            Device.Do("move 0 640 360");
            Device.Do("move 0 640 260");
            Device.Do("move 0 640 360");
            Device.Do("move 0 640 460");
        }
        Device.Do("up 0");
        // One second lets the fired shots land.
        Engine.Run(1f);
    }

    [Fact]
    public void SwipesAcrossAnAlienShootItDeadForItsGold()
    {
        StartLevel();
        UnitRefs alien = StillAlien();
        Device.Do("down 0 640 460");
        Device.Do("move 0 640 380");
        // Further on over the same alien, the same way: the same gesture, no second shot.
        Device.Do("move 0 640 340");
        Assert.Equal(1, Score.BulletsShot);
        Device.Do("up 0");

        // Two passes are four crossings and four shots: 5 in all, enough to kill the alien.
        SwipeAcross(2);
        Assert.True(alien.DamagableRef.IsDead);
        Assert.Equal(5, Score.BulletsShot);
        Assert.Equal(1, Score.AliensKilled);
        Assert.Equal(alien.StatsRef.Points, Score.GoldEarned);
    }

    [Fact]
    public void WithShootingNotAllowedTheSwipeFiresNothing()
    {
        StartLevel();
        UnitRefs alien = StillAlien();
        GlobalBehaviour<PlayerState>.Instance.ShootingAllowed = false;
        SwipeAcross(2);
        Assert.Equal(0, Score.BulletsShot);
        // Alien1 has 1 health, which stays untouched.
        Assert.Equal(1f, alien.DamagableRef.Health);
    }

    [Fact]
    public void TheTrailShowsWhileItsFingerIsDownAndFollowsIt()
    {
        StartLevel();
        FingerTrails trails = Object.FindObjectOfType<FingerTrails>();
        Assert.False(trails.IsAnyEnabled);
        Device.Do("down 1 640 360");
        Device.Do("move 1 960 540");
        Assert.True(trails.IsEnabled(1));
        // From the middle to (960, 540) is 320 by 180 pixels, or 4.44 by 2.5 world units at 72
        // pixels a unit.
        Assert.Contains("Trail1 [finger_trail] emit @(4.44, 2.50)", Device.Show());
        Device.Do("up 1");
        Assert.False(trails.IsAnyEnabled);
    }

    [Fact]
    public void AQueuedTargetIsNotQueuedTwiceAndADeadOneIsDropped()
    {
        StartLevel();
        FakeTargetShootMgr targets = GlobalBehaviour<FakeTargetShootMgr>.Instance;
        FakeTargetShoot kept = targets.Spawn(new Vector3(0f, 3f));
        FakeTargetShoot dropped = targets.Spawn(new Vector3(2f, 3f));
        Attack.Attack(kept);
        Attack.Attack(kept);
        Attack.Attack(dropped);
        // The second target is pooled before the attack starts, so only the one kept target is
        // shot at.
        dropped.PoolMe();
        Attack.StartAttacking();
        Engine.Run(1f);
        Assert.Equal(1, Score.BulletsShot);
        Assert.Equal(0, targets.UsedCount);
    }

    [Fact]
    public void HoldingStillShootsAPointTargetEveryHalfSecond()
    {
        StartLevel();
        Device.Do("down 0 900 600");
        // Holding still fires nothing in the first 0.45 seconds; by 1.05 seconds it has fired
        // twice, once every half second.
        Engine.Run(0.45f);
        Assert.Equal(0, Score.BulletsShot);
        Engine.Run(0.6f);
        Assert.Equal(2, Score.BulletsShot);
    }

    [Fact]
    public void ThePointerModeFiresFasterOnAFasterDrag()
    {
        System.Environment.SetEnvironmentVariable("GAME_POINTER", "1");
        StartLevel();
        // The variable is cleared as soon as the level has started, so it does not reach other
        // tests.
        System.Environment.SetEnvironmentVariable("GAME_POINTER", null);
        Device.Do("down 0 900 600");
        Engine.Run(1f);
        int slow = Score.BulletsShot;
        // A drag of a tenth of the screen height a frame fires four times as often.
        for (int i = 0; i < 30; i++)
        {
            // Each pair moves the finger 72 pixels away and back, a tenth of the 720-pixel screen
            // height.
            TestGame.Do("move 0 900 528", "move 0 900 600");
        }
        Assert.InRange(slow, 4, 5);
        Assert.True(Score.BulletsShot - slow > 2 * slow);
    }

    [Fact]
    public void MagesAreDrawnByWeightWithDisabledSlotsLeftOut()
    {
        StartLevel();
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.LightningId);
        int[] drawn = new int[SpellBook.Count];
        // 600 draws; with Lightning disabled only Fireball and Blizzard remain.
        for (int i = 0; i < 600; i++)
        {
            Attack.StartAttacking();
            drawn[Attack.MageId]++;
        }
        Assert.Equal(0, drawn[SpellBook.LightningId]);
        // Fireball weighs level + 2, blizzard level + 1.
        Assert.InRange(drawn[SpellBook.FireballId], 360, 440);
    }
}

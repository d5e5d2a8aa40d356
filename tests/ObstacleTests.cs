/*
 * Plays level 1 with every spell open and checks obstacles: a held finger dragging one onto a
 * rail, aliens stopped by an obstacle and breaking it, swiped dynamite exploding, and random
 * placement. Each test calls StartLevel, which saves a prepared profile, loads gameplay and runs
 * half a second, before spawning obstacles through ObstacleMgr. Touches go through Device at
 * pixels from Px, and time advances only through Engine.Run.
 */
using static TestGame;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleTests
{
    static ObstacleMgr Obstacles => GlobalBehaviour<ObstacleMgr>.Instance;

    // Level 1 (no obstacles of its own) replayed with every spell open, so no tutorial step comes in.
    static void StartLevel()
    {
        TestGame.StartLevel(0, p =>
        {
            p.LevelUnlocked.Value = 10;
            p.TutRunOutOfSpells.Value = true;
            for (int i = 0; i < SpellBook.Count; i++)
            {
                p.SpellsUnlocked[i].Value = true;
            }
        });
        Engine.Run(0.5f);
    }

    [Fact]
    public void HeldFingerDragsTheObstacleOntoTheRailBelowAndMovingOffDuringTheFillCancels()
    {
        StartLevel();
        ObstaclePoolable o = Obstacles.Spawn(new Vector3(0f, 0f));
        // The finger rests 0.3 s on the obstacle before moving, which is what picks it up.
        Device.Do("down 0 " + Px(0f, 0f));
        Engine.Run(0.3f);
        Device.Do("move 0 " + Px(0.5f, -1.1f));
        Engine.Run(0.3f);
        Device.Do("up 0");
        Engine.Run(1f);
        // The drop at y -1.1 snaps to the rail at -1.2 while x keeps the dropped 0.5; the obstacle
        // is back on its normal layer and its drag marker is hidden.
        Assert.Equal(0.5f, o.transform.position.x, 3);
        Assert.Equal(-1.2f, o.transform.position.y, 3);
        Assert.Equal(Layers.Obstacle, o.gameObject.layer);
        Assert.False(o.DragRef.gameObject.activeSelf);

        Vector3 landed = o.transform.position;
        // This time the finger moves off at once, to (3, -2.4), while the hold is still filling,
        // so the obstacle must stay where it landed and no touch remains.
        Device.Do("down 0 " + Px(0.5f, -1.2f));
        Device.Do("move 0 " + Px(3f, -2.4f));
        Engine.Run(0.5f);
        Device.Do("up 0");
        Engine.Run(1f);
        Assert.True(landed == o.transform.position);
        Assert.False(o.TouchRef.IsTouched);
    }

    [Fact]
    public void AlienStopsAtAnObstacleBreaksItAndWalksOn()
    {
        StartLevel();
        // The obstacle sits at x 2 and the alien starts at x 0 on rail 1, so after 1.5 s it has
        // reached the obstacle and attacks it.
        ObstaclePoolable o = Obstacles.Spawn(new Vector3(2f, 0f));
        UnitRefs alien = Spawn("Alien1", 1, 0f);
        alien.CtrlRef.StartMoving();
        Engine.Run(1.5f);
        Assert.Equal(EUnitStates.Attacking, alien.StateMachineRef.StateCurrent);
        float x = alien.tr.position.x;
        Engine.Run(1f);
        // The alien does not move during that second, while the obstacle's health drops below its
        // maximum.
        Assert.Equal(x, alien.tr.position.x);
        Assert.True(o.DamagableRef.Health < o.DamagableRef.HealthMax);
        Engine.Run(1.5f);
        Assert.True(o.DamagableRef.IsDead);
        // A broken obstacle swaps to a sprite whose name ends in _broken and moves to the
        // ObstacleOff layer; FindObjectOfType(true) also finds an inactive puff effect.
        Assert.EndsWith("_broken", o.RenderRef.sprite.name);
        Assert.Equal(Layers.ObstacleOff, o.gameObject.layer);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<FxPuff>(true));
        Engine.Run(1f);
        Assert.Equal(EUnitStates.Walking, alien.StateMachineRef.StateCurrent);
        // Moving more than 0.5 beyond its stopping point shows the alien walked on once the
        // obstacle broke.
        Assert.True(alien.tr.position.x > x + 0.5f);
    }

    [Fact]
    public void ShotDynamiteExplodesAndHurtsTheAliensBesideIt()
    {
        StartLevel();
        ObstaclePoolable dynamite = Obstacles.SpawnDynamite(new Vector3(0f, 0f));
        // The near aliens sit at x -1.2 on rail 1 and x 0 on rail 2, next to the dynamite at the
        // origin; the far one is at x -5. Idle keeps the near ones in place.
        UnitRefs[] near = { Spawn("Alien1", 1, -1.2f), Spawn("Alien1", 2, 0f) };
        UnitRefs far = Spawn("Alien1", 1, -5f);
        foreach (UnitRefs u in near)
        {
            u.CtrlRef.Idle();
        }
        Engine.Run(0.5f);
        Assert.False(dynamite.DamagableRef.IsDead);
        // A swipe across it, from above.
        Device.Do("down 0 " + Px(0f, 0.9f));
        Device.Do("move 0 " + Px(0f, 0.2f));
        Device.Do("move 0 " + Px(0f, -0.2f));
        Device.Do("up 0");
        Engine.Run(1f);
        Assert.True(dynamite.DamagableRef.IsDead);
        Assert.All(near, u => Assert.True(u.DamagableRef.IsDead));
        Assert.False(far.DamagableRef.IsDead);
    }

    [Fact]
    public void SpawnRandomFillsDistinctCellsWithOneToTheAskedDynamites()
    {
        StartLevel();
        RailsMgr rails = GlobalBehaviour<RailsMgr>.Instance;
        var dynamites = new HashSet<int>();
        for (int seed = 0; seed < 20; seed++)
        {
            // RecycleAll clears the previous seed's obstacles, and a seeded Random makes each pass
            // repeatable.
            Obstacles.RecycleAll();
            Obstacles.Init(new System.Random(seed));
            Obstacles.SpawnRandom(20, 4);
            ObstaclePoolable[] all = UnityEngine.Object.FindObjectsOfType<ObstaclePoolable>();
            int dynamite = all.Count(o => o.DamagableRef.Explode);
            Assert.InRange(dynamite, 1, 4);
            // The Explode flag marks dynamite; the 20 asked-for obstacles come on top of the 1 to
            // 4 dynamites.
            Assert.Equal(20 + dynamite, all.Length);
            // Each obstacle is mapped to its closest (rail, column) cell; as many distinct cells
            // as obstacles means no two share a cell.
            Assert.Equal(all.Length, all.Select(o => (rails.GetClosestRailNum(o.transform.position.y), rails.GetClosestColumnNum(o.transform.position.x))).Distinct().Count());
            dynamites.Add(dynamite);
        }
        // Over the 20 seeds every count from 1 to 4 must turn up at least once.
        Assert.Equal(4, dynamites.Count);
    }
}

/*
 * Places, tracks and animates the pooled obstacles of a level. Init must run first: it stores the
 * random source, the level theme and the obstacle health taken from the profile's obstacle skill
 * level, all of which Spawn reads. SpawnRandom scatters normal obstacles and dynamites over
 * distinct rail and column cells, SpawnDynamite reuses Spawn and then overrides sprite set and
 * health, and Update periodically plays a bump on one live, untouched obstacle.
 */
using System;
using UnityEngine;

public class ObstacleMgr : PoolBehaviour<ObstacleMgr,ObstaclePoolable>, IGlobal
{
    private System.Random rng;
    private LevelTheme theme;

    private float time;
    private float timeMax = 5;

    public void RecycleAll()
    {
        if (pool.Used.Count > 0)
            pool.RecycleAll();
    }

    float hp;

    public void Init(System.Random rngNew)
    {
        rng = rngNew;
        theme = GlobalBehaviour<LevelMgr>.Instance.Theme;

        var profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        var skills = GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef;
        int skill = profile.ObstaclesLevel.Value;

        hp = skills.GetValue(SkillsData.ESkill.ObstaclesHp, skill);
    }

    public void SpawnRandom(int normalNum, int dynamitesNum)
    {
        int railNum = GlobalBehaviour<RailsMgr>.Instance.Rails.Length;
        int columnNum = GlobalBehaviour<RailsMgr>.Instance.Columns.Length;
        // One flag per rail and column cell, shared by both loops, so no two obstacles land in the
        // same cell.
        bool[,] taken = new bool[railNum, columnNum];

        for (int i = 0; i < normalNum; i++)
        {
            Vector3 pos;
            int rail = -1;
            int column = -1;
            do
            {
                pos = GlobalBehaviour<RailsMgr>.Instance.GetRandomPos(rng);
                rail = GlobalBehaviour<RailsMgr>.Instance.GetClosestRailNum(pos.y);
                column = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnNum(pos.x);
            } while (taken[rail, column]);

            taken[rail, column] = true;
            Spawn(pos);
        }

        if (dynamitesNum > 0)
        {
            // The actual dynamite count is drawn from 1 to the given number inclusive: with 3, it
            // is 1, 2 or 3.
            dynamitesNum = rng.Next(1, dynamitesNum + 1);

            for (int i = 0; i < dynamitesNum; i++)
            {
                Vector3 pos;
                int rail = -1;
                int column = -1;
                do
                {
                    pos = GlobalBehaviour<RailsMgr>.Instance.GetRandomPos(rng);
                    rail = GlobalBehaviour<RailsMgr>.Instance.GetClosestRailNum(pos.y);
                    column = GlobalBehaviour<RailsMgr>.Instance.GetClosestColumnNum(pos.x);
                } while (taken[rail, column]);
                
                taken[rail, column] = true;
                SpawnDynamite(pos);
            }
        }
    }

    public ObstaclePoolable Spawn(Vector3 pos)
    {
        // Depth follows height: a position at y = 2 gets z = -2.
        pos.z = -pos.y;

        var obstacle = pool.Get();
        obstacle.transform.position = pos;

        int railNum = GlobalBehaviour<RailsMgr>.Instance.GetClosestRailNum(pos.y);
        // Obstacles on later rails get a higher sorting order and draw over those on earlier
        // rails.
        obstacle.RenderRef.sortingOrder = railNum;
        obstacle.RandomSpriteRef.SetTileset(theme.ObstaclesNormal,theme.ObstaclesDestroyed);
        obstacle.RandomSpriteRef.SetRandom(rng);

        obstacle.DamagableRef.Explode = false;
        obstacle.DamagableRef.HealthMax = hp;
        obstacle.DamagableRef.Health = hp;

        obstacle.ShadowRef.sprite = GlobalBehaviour<LevelMgr>.Instance.Theme.Shadow;

        obstacle.OnSpawned();

        return obstacle;
    }

    public ObstaclePoolable SpawnDynamite(Vector3 pos)
    {
        var obstacle = Spawn(pos);

        obstacle.RandomSpriteRef.SetTileset(theme.DynamiteNormal, theme.DynamiteDestroyed);
        obstacle.RandomSpriteRef.SetRandom(rng);
        obstacle.DamagableRef.Explode = true;
        // Spawn already ran OnSpawned while Explode was false, so these 0.1 values are the ones a
        // dynamite keeps.
        obstacle.DamagableRef.HealthMax = 0.1f;
        obstacle.DamagableRef.Health = 0.1f;

        return obstacle;
    }

    public bool Inited { get; set; }

    public ObstaclePoolable GetRandom()
    {
        if (pool.Used.Count == 0) return null;

        // With tries starting at 10 and the test >= 0, up to eleven picks are made; dead ones are
        // skipped, and null is returned if every pick hits a dead obstacle.
        int tries = 10;
        while (tries >= 0)
        {
            tries--;
            int roll = UnityEngine.Random.Range(0, pool.Used.Count);
            if (pool.Used[roll].DamagableRef.Health <= 0) continue;

            return pool.Used[roll];
        }

        return null;
    }

    void Update()
    {
        if (pool.Used.Count == 0) return;

        time += Time.deltaTime;
        if (time >= timeMax)
        {
            // Subtracting keeps the overshoot, and the next interval is a new random value between
            // 3 and 5 seconds; the first is 5.
            time -= timeMax;
            timeMax = UnityEngine.Random.Range(3f, 5f);

            int tries = 10;
            while (tries > 0)
            {
                tries--;
                int roll = UnityEngine.Random.Range(0, pool.Used.Count);
                var o = pool.Used[roll];

                if (o.DamagableRef.IsDead) continue;
                if (o.TouchRef.IsTouched) continue;

                o.BumpRef.Bump();
                break;
            }
        }
    }
}

/*
 * Owns the pool of active units and runs scene-wide queries and commands over it. These include
 * spawning onto a rail and column, picking targets, healing or killing aliens, counting friendlies
 * and stopping everyone. Each frame, Update compares every unit's x against the base edge and the
 * right screen edge cached in Start, and notifies its controller. It also drives the boss health
 * bar and raises an event when the player stuns a unit.
 */
using UnityEngine;

public class UnitMgr : PoolBehaviour<UnitMgr, UnitPoolable>, IGlobal 
{
	public bool DisableEnemyCollision = false;

	[SerializeField]
	private EnergyBar BossBarRef;
	
	[SerializeField]
	private TweenScaleCurve BossBarTween;
	
	[SortingLayersPopup]
	[SerializeField]
	private int UnitSpriteLayer = -1;

	/// <summary>
	/// Start overwrites both edges; these starting values hold only until then.
	/// </summary>
	private float screenEdge = -100f;
	private float baseEdge = -1f;

	public float SpeedEnemy = 1.5f;
	public float SpeedFriendly = 1.5f;

	private Rail[] rails;

	public event GameEvent<UnitRefs> OnUnitStunnedByPlayer;

	void Start() 
	{
		// Units are pooled only after passing 0.75 beyond the right screen edge.
		screenEdge = GlobalBehaviour<ScreenHelper>.Instance.EdgeRight + 0.75f;
		baseEdge = GlobalBehaviour<ScreenHelper>.Instance.EdgeBase;

		rails = GlobalBehaviour<RailsMgr>.Instance.Rails;
	}

	public void StopAll()
	{
		for(int i = 0; i < pool.Used.Count; ++i)
		{
			pool.Used[i].Refs.CtrlRef.StopMoving();
			pool.Used[i].Refs.CtrlRef.StopAttacking();
		}
	}

	public void KillEnemies()
	{
		for(int i = 0; i < pool.Used.Count; ++i)
		{
			UnitRefs unit = pool.Used[i].Refs;

			if(unit.IsAlien)
			{
				// float.MaxValue stays lethal after endurance; even mega boss endurance 0.9 leaves
				// 55% against spells. The Spell source also avoids the explosion flight.
				unit.DamagableRef.ApplyDamage(float.MaxValue, EDamageSource.Spell);
			}
		}
	}

	public UnitRefs GetUsed(int i)
	{
		return pool.Used[i].Refs;
	}
	
	public UnitRefs GetFriendly()
	{
		for(int i = 0; i < pool.Used.Count; ++i)
		{
			if(pool.Used[i].Refs.IsFriendly)
			{
				return pool.Used[i].Refs;
			}
		}

		return null;
	}

	public void RunFriendliesRun()
	{
		for(int i = 0; i < pool.Used.Count; ++i)
		{
			if(pool.Used[i].Refs.IsFriendly)
			{
				pool.Used[i].Refs.CtrlRef.RunForYourLife();
			}
		}
	}

	public UnitRefs GetEnemyClose()
	{
		int id = -1;
		float dist = -100f;

		for(int i = 0; i < pool.Used.Count; ++i)
		{
			if(!pool.Used[i].Refs.IsAlien)
			{
				continue;
			}

			if(!pool.Used[i].Refs.OnScreen)
			{
				continue;
			}

			// An on-screen boss is returned at once. Otherwise the on-screen alien with the
			// largest x wins, and units at x -100 or less are never picked.
			if(pool.Used[i].Refs.IsBoss)
			{
				return pool.Used[i].Refs;
			}

			if(pool.Used[i].transform.position.x > dist)
			{
				id = i;
				dist = pool.Used[i].transform.position.x;
			}
		}

		if(id < 0)
		{
			return null;
		}
		return pool.Used[id].Refs;
	}

	public UnitRefs GetEnemyRandom(float margin = 3f)
	{
		if(pool.Used.Count == 0)
		{
			return null;
		}

		// Makes at most 11 random picks, as maxTries counts from 10 down to 0. Each pick must be
		// on the Enemy or Boss layer and at least margin right of the left edge, so null can come
		// back even when a match exists.
		int maxTries = 10;
		while(maxTries >= 0)
		{
			maxTries--;

			int i = Random.Range(0, pool.Used.Count);
			if(pool.Used[i].Refs.StatsRef.Layer != Layers.Enemy && pool.Used[i].Refs.StatsRef.Layer != Layers.Boss)
			{
				continue;
			}
			if(pool.Used[i].transform.position.x < GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft + margin)
			{
				continue;
			}
			if(pool.Used[i].Refs.StatsRef.Layer == Layers.Boss)
			{
				return pool.Used[i].Refs;
			}
			else
			{
				return pool.Used[i].Refs;
			}
		}

		return null;
	}

	public void UnitStunnedByPlayer(UnitRefs unit)
	{
		if(OnUnitStunnedByPlayer != null)
		{
			OnUnitStunnedByPlayer(unit);
		}
	}

	public bool HealEnemies(UnitRefs caster)
	{
 		bool healed = false;

 		for(int i = 0; i < pool.Used.Count; ++i)
		{
			UnitRefs unit = pool.Used[i].Refs;
			if(unit == caster)
			{
				continue;
			}
			// Only Enemy-layer units other than the caster are healed. The result is true if at
			// least one of them was below full health.
			if(unit.gameObject.layer == Layers.Enemy)
			{
				if(unit.DamagableRef.Health < unit.DamagableRef.HealthMax)
				{
					healed = true;
				}
				unit.DamagableRef.Heal();
			}
		}

		return healed;
	}

	public bool EnemiesDead()
	{
		for(int i = 0; i < pool.Used.Count; ++i)
		{
			// Units on the Jumping layer count as not yet dead.
			if(pool.Used[i].gameObject.layer == Layers.Enemy || pool.Used[i].gameObject.layer == Layers.Boss || pool.Used[i].gameObject.layer == Layers.Jumping)
			{
				return false;
			}
		}

		return true;
	}

	public int CountFriendly()
	{
		int count = 0;
		for(int i = 0; i < pool.Used.Count; ++i)
		{
			// AtBase clears OnBattlefield, so saved friendlies are not counted.
			if(pool.Used[i].Refs.IsFriendly && pool.Used[i].OnBattlefield)
			{
				count++;
			}
		}

		return count;
	}

	public Vector2 RailColToPos(int rail, int col)
	{
		float[] Columns = GlobalBehaviour<RailsMgr>.Instance.Columns;

		// A negative col selects the last column, so with 5 columns col -1 gives Columns[4]. rail
		// indexes the rails cached in Start.
		Vector2 pos = new Vector2
		{
			x = (col >= 0 ? Columns[col] : Columns[Columns.Length-1]),
			y = rails[rail].Position
		};

		return pos;
	}

	// WSKAŻNIK JEDNOSTKI INICJALIZACJA TYLKO PRZEZ NINIEJSZĄ FUNKCJĘ!
	public UnitRefs SpawnUnit(UnitStats stats, EUnitType unitType, int rail, int col, float bonusHealth = 0f)
	{
		// Every field is set before OnSpawned, so its handlers see the new stats, rail and boss
		// flags.
		UnitPoolable poolable = pool.Get(true);
		UnitRefs unit = poolable.Refs;

		float posX = (col >= 0 ? GlobalBehaviour<RailsMgr>.Instance.Columns[col] : GlobalBehaviour<RailsMgr>.Instance.Columns[GlobalBehaviour<RailsMgr>.Instance.Columns.Length-1]); // x tylko równe dla stawiania min (HACK)
		float posY = rails[rail].Position;
		
		unit.transform.position = new Vector3(posX, posY);
		unit.RailRef.Rail = rail;
        unit.DamagableRef.BonusHp = bonusHealth;
        unit.StatsRef = stats;

	    unit.SpriteRef.sortingLayerID = UnitSpriteLayer;
		// sortingOrder equals the rail index, so within the layer, units on higher-indexed rails
		// draw above lower ones.
		unit.SpriteRef.sortingOrder = rail;

		unit.ShadowRef.SetSprite(GlobalBehaviour<LevelMgr>.Instance.Theme.Shadow);

		unit.IsMiniBoss = (unitType == EUnitType.MiniBoss);
		unit.IsMegaBoss = (unitType == EUnitType.MegaBoss);

		poolable.OnSpawned();

		return unit;
	}

	public void SpeedChanged()
	{
		if(pool != null && pool.Used != null)
		{
			for(int i = 0; i < UsedCount; ++i)
			{
				pool.Used[i].Refs.MoveRef.SetVelocity();
			}
		}
	}

	#region PORUSZANIE + USUWANIE
	public bool IsAnyAlive
	{
		get
		{
			for(int i = 0; i < pool.Used.Count; ++i)
			{
				if(pool.Used[i].gameObject.layer != Layers.Dead)
				{
					return true;
				}
			}

			return false;
		}
	}

	void Update()
	{
		// Walks from the end, so indices stay valid if pooling in AtEdge removes a unit from the
		// used list.
		for(int i = UsedCount-1; i >= 0; --i)
		{
			UnitRefs unit = GetUsed(i);

			// detekcja za bazą
			if(unit.tr.position.x >= baseEdge)
			{
				unit.CtrlRef.AtBase();
			}

			// detekcja za prawą krawędzią
			if(unit.tr.position.x >= screenEdge)
			{
				unit.CtrlRef.AtEdge();
			}
		}
	}
	#endregion

	#region BOSS
    public bool Inited { get; set; }

	public void BossHpVisible()
	{
		// Set to 0 before the bar is shown, then to 1 once it is active.
		BossBarRef.ValueF = 0f;
		BossBarRef.gameObject.SetActive(true);
		BossBarRef.ValueF = 1f;
	}

	public void BossHpChanged(float percent)
	{
		// Clamped to 0..1, so 1.2 shows a full bar. The tween is enabled on each change if it is
		// not already running.
		BossBarRef.ValueF = Mathf.Clamp01(percent);

		if(!BossBarTween.enabled)
		{
			BossBarTween.enabled = true;
		}
	}
	#endregion
}

/*
 * Turns move, attack, stop, hit, die and jump commands into state machine transitions for one
 * unit, and tracks its once-per-life outcomes. Stop pauses the unit for a time. While stopped, the
 * move and attack calls only record what to resume in wasMoving and wasAttacking, and a coroutine
 * replays that choice when the timer runs out. Timescale factors feed the animator and velocity.
 * Die and Jump award score once, and Update pulls units out of stateless stretches.
 */
using UnityEngine;
using System.Collections;

public class UnitController : MonoBehaviour
{
	[SerializeField]
	private UnitRefs Refs;

	/// <summary>
	/// Records what to resume after a Stop. It is set from the current state when the stop begins
	/// and flipped by the move and attack calls while stopped.
	/// </summary>
	private bool wasMoving;
	private bool wasAttacking;

	public bool Stopped
	{
		get
		{
			return stopped;
		}
	}
	private bool stopped;

	public float TimescaleFreeze
	{
		get
		{
			return timescaleFreeze;
		}
		set
		{
			timescaleFreeze = value;
			TimescaleChanged();
		}
	}
	private float timescaleFreeze = 1f;

	public float TimeScaleKnock
	{
		get
		{
			return timescaleKnock;
		}
		set
		{
			timescaleKnock = value;
			TimescaleChanged();
		}
	}
	private float timescaleKnock = 1f;

	public float TimescaleBase
	{
		get
		{
			return timescale;
		}
		set
		{
			timescale = value;
			TimescaleChanged();
		}
	}
	private float timescale = 1f;

	public float TimescaleEffective
	{
		get
		{
			// Product of three factors: base 3 from RunForYourLife, freeze 0.5 and knock 1 give
			// 1.5. Any factor of 0 freezes the unit.
			return timescale*TimescaleFreeze*TimeScaleKnock;
		}
	}

    void TimescaleChanged()
    {
        Refs.AnimRef.speed = TimescaleEffective;
		// Velocity is recomputed only while walking; in other states only the animator speed
		// changes here.
		if(Refs.StateMachineRef.StateCurrent == EUnitStates.Walking)
		{
			Refs.MoveRef.SetVelocity();
		}
    }

	private bool WasAtBase;
	private bool WasAtEdge;
	private bool died;

	/// <summary>
	/// Clears the flags and exits every listed state. Until this runs, the once-only guards in Die,
	/// Jump, AtEdge and AtBase stay set.
	/// </summary>
	public void ResetState()
	{
		WasAtBase = false;
		WasAtEdge = false;
		stopped = false;
		died = false;

		Refs.StateMachineRef.ExitState(EUnitStates.Idle);
		Refs.StateMachineRef.ExitState(EUnitStates.Walking);
		Refs.StateMachineRef.ExitState(EUnitStates.Hit);
		Refs.StateMachineRef.ExitState(EUnitStates.Jumping);
		Refs.StateMachineRef.ExitState(EUnitStates.Attacking);

		frames = 0;
		framesIdle = 0;
	}

	public void StartMoving()
	{
		// While stopped with the collider on, the request is only remembered. A collider disabled
		// by RunForYourLife lets the unit walk even during a stop.
		if(Refs.ColliderRef.enabled && stopped && !wasMoving)
		{
			wasMoving = true;
			return;
		}
		
		// trzeba sprawdzic czy nie ma przeszkody
		if(!Refs.CollisionsRef.IsCollidingRight((int)Refs.StatsRef.MaskStop))
		{
			// Walking is entered only if the stop-mask raycast finds nothing ahead. With the
			// collider disabled, that raycast reports false.
			Refs.StateMachineRef.EnterState(EUnitStates.Walking);
		}
	}
	
	public void StopMoving()
	{
		if(stopped && wasMoving)
		{
			wasMoving = false;
			return;
		}
		Refs.StateMachineRef.ExitState(EUnitStates.Walking);
	}

	private float timer;
	private WaitForEndOfFrame waitFrame = new WaitForEndOfFrame();

	public void Stop(float time)
	{
		// A repeated Stop restarts the countdown from zero without starting a second coroutine.
		// The running coroutine keeps its original duration.
		if(stopped)
		{
			timer = 0f;
			return;
		}

		// Intent is captured first, because StopMoving and StopAttacking run while stopped is
		// still false and really exit the states.
		wasMoving = Refs.StateMachineRef.StateCurrent == EUnitStates.Walking;
		wasAttacking = Refs.StateMachineRef.StateCurrent == EUnitStates.Attacking;
		StopMoving();
		StopAttacking();
		stopped = true;
		StartCoroutine(StartMovingDelayed(time));
	}

	public void FlyExploded(float damage)
	{
		Refs.JumpRef.Damage = damage;
		Jump();
	}

	IEnumerator StartMovingDelayed(float time)
	{
		// The timer advances by frame time until it reaches time. For example, time 1 at 60 fps
		// takes about 60 frames.
		while(timer < time)
		{
			timer += Time.deltaTime;
			yield return waitFrame;
		}
		timer = 0f;
		stopped = false;
		// Attacking takes priority over walking if both were wanted.
		if(wasAttacking)
		{
			StartAttacking();
		}
		else
		{
			StartMoving();
		}
	}

	[ContextMenu("test RunForYourLife")]
	public void RunForYourLife()
	{
		Refs.ColliderRef.enabled = false;
		StartMoving();
		TimescaleBase = 3f;
	}

	public void StartAttacking()
	{
		if(stopped && !wasAttacking)
		{
			wasAttacking = true;
			return;
		}
		Refs.StateMachineRef.EnterState(EUnitStates.Attacking);
	}

	public void StopAttacking()
	{
		if(stopped && wasAttacking)
		{
			wasAttacking = false;
			return;
		}
		Refs.StateMachineRef.ExitState(EUnitStates.Attacking);
	}

	public void Hit()
	{
		if(!Refs.IsBoss)
		{
			Refs.StateMachineRef.EnterState(EUnitStates.Hit);
		}
	}

	public void Die()
	{
		if(!died)
		{
			// The Dead state is skipped for a jumping unit, but OnDied still runs, once per life,
			// behind died.
			if(Refs.StateMachineRef.StateCurrent != EUnitStates.Jumping)
			{
				Refs.StateMachineRef.EnterState(EUnitStates.Dead);
			}
			OnDied();
		}
	}

	public void Idle()
	{
		Refs.StateMachineRef.EnterState(EUnitStates.Idle);
	}

	public void Jump()
	{
		if(!died)
		{
			// Mirrors Die: a dead unit does not enter Jumping, and died keeps the score from being
			// counted twice.
			if(Refs.StateMachineRef.StateCurrent != EUnitStates.Dead)
			{
				Refs.StateMachineRef.EnterState(EUnitStates.Jumping);
			}
			OnDied();
		}
	}

	void OnDied()
	{
		died = true;

		if(Refs.IsAlien)
		{	
			// Every alien counts as killed, but gold is added only for a positive Points value.
			GlobalBehaviour<PlayerScore>.Instance.AliensKilled++;

			// przyznanie zlota za zabicie przeciwnika
			int pts = Refs.StatsRef.Points;
			if(pts > 0)
			{
				GlobalBehaviour<PlayerScore>.Instance.GoldEarned += pts;
			}
		}
	}

	public void AtEdge()
	{
		if(WasAtEdge)
		{
			return;
		}
		// WasAtEdge keeps pooling to once per life, even though UnitMgr.Update calls this on every
		// frame the unit stays past the edge.
		Refs.PoolableRef.PoolMe();
		WasAtEdge = true;
	}

	public void AtBase()
	{
		if(WasAtBase)
		{
			return;
		}

		// Clearing OnBattlefield drops the unit from UnitMgr.CountFriendly. A friendly counts as
		// saved and an alien ends the game, once per life behind WasAtBase.
		Refs.PoolableRef.OnBattlefield = false;
		
		Refs.SoundRef.PlaySound(EUnitStates.Idle); // do zwierzakow HACK

		if(Refs.IsFriendly)
		{
			GlobalBehaviour<PlayerScore>.Instance.SurvivorsSaved++;
		}
		else if(Refs.IsAlien)
		{
			GlobalBehaviour<PlayerState>.Instance.GameOver();
		}

		WasAtBase = true;
	}

	private int frames;
	private int framesIdle;

	void Update()
	{
		UnitStateMachine fsm = Refs.StateMachineRef;

		if(fsm.StateCurrent != EUnitStates.COUNT)
		{
			int stopped = 0;
			// Counts enabled state components among the first six slots. If none is enabled for
			// more than five frames in a row, the unit is forced into Idle. Skipped while
			// StateCurrent is COUNT.
			for(int i = 0; i < 6; ++i)
			{
				if(fsm.StateRefs[i].enabled)
				{
					stopped++;
				}
			}

			if(stopped == 0)
			{
				frames++;
			}
			else
			{
				frames = 0;
			}

			if(frames > 5)
			{
				fsm.EnterState(EUnitStates.Idle);
				frames = 0;
			}
		}

		// alien za ekranem po lewej stronie
		if(fsm.StateCurrent == EUnitStates.Idle)
		{
			// An idle unit left of the screen's left edge is sent walking after more than 60
			// frames there.
			if(transform.position.x < GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft)
			{
				framesIdle++;
				
				if(framesIdle > 60) // oczekiwanie na swoja kolej
				{
					fsm.EnterState(EUnitStates.Walking);
					Debug.LogWarning("HACK na brak stojących za ekranem");

					framesIdle = 0;
				}
			}
		}
	}
}

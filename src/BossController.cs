/*
 * Drives a separate boss animator from the owner's state changes. Apply subscribes the handler to
 * the owner's state machine, and Remove unsubscribes before the base removal runs. OnCreated
 * caches the parameter hashes that the handler uses.
 */
using UnityEngine;

public class BossController : StatusEffect, IUnitMod
{
	[SerializeField]
	private Animator bossAnim;

	private int hashWalk = -1;
	private int hashAttack = -1;

	public override void OnCreated()
	{
		base.OnCreated();
		hashWalk = Animator.StringToHash("Walk");
		hashAttack = Animator.StringToHash("Attack");
	}

	public override void Apply(UnitRefs unit)
	{
		base.Apply(unit);
		owner.StateMachineRef.OnStateChanged += StateMachineRef_OnStateChanged;
	}

	public override void Remove()
	{
		owner.StateMachineRef.OnStateChanged -= StateMachineRef_OnStateChanged;
		base.Remove();
	}

	void StateMachineRef_OnStateChanged(EUnitStates state)
	{
		if(state == EUnitStates.Walking)
		{
			bossAnim.SetBool(hashWalk, true);
			bossAnim.SetBool(hashAttack, false);
			bossAnim.speed = 1f;
		}
		else if(state == EUnitStates.Attacking)
		{
			bossAnim.SetBool(hashWalk, false);
			bossAnim.SetBool(hashAttack, true);
			bossAnim.speed = 1f;
		}
		else if(state == EUnitStates.Idle)
		{
			// Idle keeps the Walk pose with speed 0, which holds the walk animation still. Any
			// other state leaves the animator untouched.
			bossAnim.SetBool(hashWalk, true);
			bossAnim.SetBool(hashAttack, false);
			bossAnim.speed = 0;
		}
	}
}

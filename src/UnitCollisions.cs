/*
 * Reacts to 2D trigger contacts for one unit and turns them into movement and attack commands on
 * its controller. Area and spell triggers go to their IArea component, and bullets are ignored.
 * Other contacts on roughly the same rail are confirmed with a short rightward raycast against the
 * unit's stop and attack masks. On exit, the same raycasts decide whether to stop attacking or
 * resume walking.
 */
using UnityEngine;

public class UnitCollisions : MonoBehaviour
{
	[SerializeField]
	private UnitRefs Refs;

	private StatusEffectMgr poolStun;

	public float SkinWidth = 0.01f;

	public float RaycastOffsetY = 0.1f;

	#region RAYCASTS
	/// <summary>
	/// Single-slot buffer, so a raycast keeps only its first hit; GetHit reads it.
	/// </summary>
	private RaycastHit2D[] hits = new RaycastHit2D[1];
	#endregion

	#region TRIGGERS
	void OnTriggerEnter2D(Collider2D other)
	{
		if(!enabled)
		{
			return;
		}

		// zatrzymanie gdy przed bazą
		if(Refs.IsAlien && other.gameObject.layer == Layers.Base)
		{
			// An alien touching the base stops and attacks at once, before any other layer checks.
			Refs.CtrlRef.StopMoving();
			Refs.CtrlRef.StartAttacking();
			return;
		}

		if (other.gameObject.layer == Layers.Area || other.gameObject.layer == Layers.Spell)
		{
			IArea areaComp = other.GetComponent<IArea>();

			if (areaComp == null)
			{
				Debug.LogError("Component implementing an IArea interface not found in :" + other.gameObject.name, this);
				return;
			}

			areaComp.OnEnter(gameObject);
		}
		else if(other.gameObject.layer == Layers.Bullet)
		{
		}
        else if (IsSameRail(transform, other.transform))
        {
            // Stop and attack are tested separately against the two stat masks, so one contact can
            // stop the unit without starting an attack.
            if(IsCollidingRight((int)Refs.StatsRef.MaskStop))
            {
                Refs.CtrlRef.StopMoving();
            }

            if (IsCollidingRight((int)Refs.StatsRef.MaskAttack))
			{
				if(Refs.IsAlien)
				{
                    if (other.gameObject.layer == Layers.Friendly)
                    {
                        if (Refs.OnScreen)
                        {
                            UnitRefs unitRef = other.GetComponent<UnitRefs>();
                            // The friendly is stunned unless it already is. The stun pool is
                            // fetched on first use and cached. Aliens that are off screen neither
                            // stun nor attack friendlies.
                            if (!unitRef.StatusRef.IsStunned)
                            {
                                if (poolStun == null)
                                {
                                    poolStun = GlobalBehaviour<StatusEffectMetaMgr>.Instance.GetAndAddPool<StatusStun>();
                                }
                                poolStun.Spawn(unitRef);
                            }

                            Refs.CtrlRef.StartAttacking();
                        }
                    }
                    else if (other.gameObject.layer == Layers.Obstacle || other.gameObject.layer == Layers.Base)
                    {
                        Refs.CtrlRef.StartAttacking();
                    }
                }
			}
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.layer == Layers.Area || other.gameObject.layer == Layers.Spell)
		{
            IArea areaComp = other.GetComponent<IArea>();

			if(areaComp == null)
            {
				Debug.LogErrorFormat("Component implementing an IArea interface not found in :" + other.gameObject.name, this);
				return;
			}

            areaComp.OnExit(gameObject);
		}
		else if(other.gameObject.layer == Layers.Bullet)
		{
			return;
		}
		
		// Area and spell exits also fall through to here, so leaving any non-bullet trigger
		// rechecks what is ahead.
		if(!IsCollidingRight((int)Refs.StatsRef.MaskAttack))
		{
			Refs.CtrlRef.StopAttacking();
		}
		// A jumping unit is never restarted here.
		if(Refs.StateMachineRef.StateCurrent != EUnitStates.Jumping && !IsCollidingRight((int)Refs.StatsRef.MaskStop))
		{
			Refs.CtrlRef.StartMoving();
		}
	}
	#endregion

	bool IsSameRail(Transform t1, Transform t2)
	{
	    // Units count as on the same rail when their y values differ by less than 0.5, e.g. 1.0
	    // and 1.4.
	    float distY = Mathf.Abs(t1.position.y - t2.position.y);
	    return distY < 0.5f;
	}

	#region RAYCASTS UTILS
	public bool IsCollidingRight(int mask)
	{
		if (mask == 0)
		{
			return false;
		}
		if(!Refs.ColliderRef.enabled)
		{
			return false;
		}
	    Bounds bounds = Refs.ColliderRef.bounds;
	    // Expand grows the total size by the amount, so each side moves out by SkinWidth.
	    bounds.Expand(SkinWidth*2f);
 
	    // The ray starts at the expanded right edge, 0.5 above the bottom, and reaches SkinWidth
	    // further. With 0.01 it tests 0.01 to 0.02 beyond the collider.
	    Vector2 right = new Vector2(bounds.max.x, bounds.min.y + 0.5f);
		bool result = (Physics2D.RaycastNonAlloc(right, Vector2.right, hits, SkinWidth, mask) > 0);
		return result;
	}
	#endregion

	public GameObject GetHit()
	{
		// Reads the hit stored by the latest IsCollidingRight call, which is only meaningful after
		// that call returned true.
		return hits[0].collider.gameObject;
	}
}

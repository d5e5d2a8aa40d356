/*
 * Gathers a unit's components so its states and controller reach one another through one
 * reference. The hidden fields are set at spawn.
 */
using UnityEngine;

/// <summary>
/// A unit's parts in one place. UnitMgr.SpawnUnit sets StatsRef, the rail and the boss flags.
/// </summary>
public class UnitRefs : MonoBehaviour {
    public UnitPoolable PoolableRef;
    public UnitController CtrlRef;
    public UnitCollisions CollisionsRef;
    public UnitDamagable DamagableRef;
    public UnitStateMachine StateMachineRef;
    public UnitStateWalking MoveRef;
    public UnitStateJumping JumpRef;
    public UnitStateDead DeadRef;
    public UnitStatus StatusRef;
    public UnitShadow ShadowRef;
    public UnitSound SoundRef;
    public UnitRail RailRef;
    public Collider2D ColliderRef;
    public Rigidbody2D BodyRef;
    public SpriteRenderer SpriteRef;
    public Animator AnimRef;

    [HideInInspector]
    public UnitStats StatsRef;
    [HideInInspector]
    public bool IsMiniBoss;
    [HideInInspector]
    public bool IsMegaBoss;

    /// <summary>
    /// A short name for the unit's own transform.
    /// </summary>
    public Transform tr {
        get { return transform; }
    }

    public bool IsBoss {
        get { return IsMiniBoss || IsMegaBoss; }
    }

    /// <summary>
    /// These read StatsRef, so they hold only once the unit has been given its stats.
    /// </summary>
    public bool IsAlien {
        get { return StatsRef.Layer == Layers.Enemy || StatsRef.Layer == Layers.Boss; }
    }

    public bool IsFriendly {
        get { return StatsRef.Layer == Layers.Friendly; }
    }

    /// <summary>
    /// Only x is checked against the left edge, so a unit anywhere to the right of it, even past
    /// the right edge, counts as on screen.
    /// </summary>
    public bool OnScreen {
        get { return tr.position.x > GlobalBehaviour<ScreenHelper>.Instance.EdgeLeft; }
    }
}

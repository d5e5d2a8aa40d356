/*
 * Extends the shared damage behaviour for obstacles: a hit plays the Hit animation, and death
 * swaps to the destroyed sprite, spawns an explosion or a puff, disables touching and collision,
 * starts the color tween and stops the animator.
 */
using UnityEngine;

public class ObstacleDamagable : Damagable
{
    static int hashHit = -1;

    [SerializeField]
    Animator AnimRef;
    [SerializeField]
    ObstacleTouch TouchRef;
    [SerializeField]
    RandomSprite RandomSpriteRef;
    [SerializeField]
    Collider2D ColliderRef;
    [SerializeField]
    TweenColor ColorRef;

    public bool Explode = false;

    void OnEnable()
    {
        // The trigger hash is static, so only the first enabled instance computes it and all
        // obstacles share it.
        if (hashHit == -1)
        {
            hashHit = Animator.StringToHash("Hit");
        }
    }

    public override void Die()
    {
        base.Die();

        RandomSpriteRef.SetDestroyed();

        if (Explode)
        {
            var fx = GlobalBehaviour<SpellEffectMetaMgr>.Instance.
                GetAndAddPool<SpellFireballExplosion>();
            fx.Spawn(transform.position, 5f, 1f);

            // Cleared so a later death of this pooled instance spawns a puff unless Explode is set
            // again.
            Explode = false;
        }
        else
        {
            var fx = GlobalBehaviour<FxMetaMgr>.Instance
                .GetAndAddPool<FxPuff>();

            fx.Spawn(transform.position);
        }

        TouchRef.gameObject.SetActive(false);
        ColliderRef.gameObject.layer = Layers.ObstacleOff;
        ColliderRef.enabled = false;
        ColorRef.TweenRight();

        AnimRef.ResetTrigger(hashHit);
        AnimRef.enabled = false;
    }

    public void OnHealthMaxChanged()
    {
        if (hpBars != null) PoolBar();

        GetHpBar(null);
        SetHpNew(Health / HealthMax);
    }

    protected override void Hit(float dmg, bool overTime)
    {
        base.Hit(dmg, overTime);

        AnimRef.SetTrigger(hashHit);
    }
}

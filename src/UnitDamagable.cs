/*
 * Extends Damagable for units. It scales incoming damage by an endurance value and notes when an
 * explosion lands the killing blow, so that death becomes a flight through FlyExploded. It also
 * caps health after healing and forwards direct hits to the controller. ResetState sets the
 * endurance used for the unit's life.
 */
using UnityEngine;

public class UnitDamagable : Damagable
{
	[SerializeField]
	private UnitRefs Refs;

	public UnitRefs Unit
	{
		get
		{
			return Refs;
		}
	}

	// dodatkowe hpMax z jakis panelow walki
	public float BonusHp;

	public void ResetState()
	{
		// Bosses use fixed endurance, 0.9 for mega and 0.5 for mini, whatever their stats say.
		if(Refs.IsMegaBoss)
		{
			endurance = 0.9f;
		}
		else if(Refs.IsMiniBoss)
		{
			endurance = 0.5f;
		}
		else
		{
			endurance = Refs.StatsRef.Endurance;
		}

		hasEndurance = endurance > 0f;

		exploded = false;
	}
	
	private float endurance;
	private bool hasEndurance;

	public override void Die()
	{
		base.Die();
		Refs.CtrlRef.StopMoving();
		Refs.CtrlRef.StopAttacking();

        if (exploded)
        {
            Refs.CtrlRef.FlyExploded(explodedDmg);
        }
        else
        {
			Refs.CtrlRef.Die();
        }
	}

	public void Heal()
	{
		if(Mathf.Approximately(Health, HealthMax))
		{
			return;
		}
		// Negative damage heals: Health 40 and HealthMax 100 give -60, which skips endurance and
		// brings Health back to 100.
		float dmg = Health - HealthMax; // required value to restore full health
		ApplyDamage(dmg, EDamageSource.Heal);
		GlobalBehaviour<StatusEffectMetaMgr>.Instance.GetAndAddPool<StatusHeal>().Spawn(Refs);
	}
    
    private bool exploded;
    private float explodedDmg;

    public override void ApplyDamage(float dmg, EDamageSource source, bool overTime = false)
    {
        // redukcja obrazen na podstawie wytrzymalosci
        if(hasEndurance && dmg > 0)
        {
            // Spell and explosion damage meet half the endurance. With endurance 0.5, 10 spell
            // damage becomes 7.5 and 10 other damage becomes 5.
            if(source == EDamageSource.Spell || source == EDamageSource.Explosion)
            {
                dmg *= (1f - endurance / 2f);
            }
            else
            {
                dmg *= (1f - endurance);
            }
        }

        // unit zostanie zabity przez explozje
        if(!Refs.IsBoss && source == EDamageSource.Explosion && Health-dmg <= 0)
        {
            // The kill test uses the reduced damage, and bosses never take the exploded path.
            exploded = true;
            explodedDmg = dmg;
        }

		base.ApplyDamage(dmg, source, overTime);

        // fix na efekty leczenia
        if(Health > HealthMax)
        {
            Health = HealthMax;
        }
    }

	protected override void Hit(float dmg, bool overTime)
	{
		base.Hit(dmg, overTime);

		// Only direct, positive hits on a living unit reach the controller, so damage over time
		// and heals do not enter the Hit state.
		if(!IsDead && !overTime && dmg > 0f)
		{
			Refs.CtrlRef.Hit();
		}
	}
}

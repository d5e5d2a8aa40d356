using UnityEngine;

/// <summary>
/// Health, damage and the health bar over the head; Die runs when health reaches 0.
/// </summary>
public class Damagable : MonoBehaviour {
    protected EnergyBar hpBars;

    private Transform head;

    public float Health { get; set; }
    public float HealthMax { get; set; }

    public bool IsDead {
        get { return Health <= 0f; }
    }

    public virtual void Die() {
        PoolBar();
    }

    /// <summary>
    /// Nothing happens to the dead; a negative amount heals.
    /// </summary>
    public virtual void ApplyDamage(float dmg, EDamageSource source, bool overTime = false) {
        if (IsDead) {
            return;
        }
        Health -= dmg;
        Hit(dmg, overTime);
        if (IsDead) {
            Die();
        }
    }

    protected virtual void Hit(float dmg, bool overTime) {
        SetHpNew(Health / HealthMax);
    }

    /// <summary>
    /// Takes a bar from the bar pool and puts it over head (null keeps it where it is).
    /// </summary>
    public void GetHpBar(Transform head) {
        if (head != null) {
            this.head = head;
        }
        hpBars = GlobalBehaviour<HpBarMgr>.Instance.Get(this.head);
        SetHpNew(Health / HealthMax);
    }

    public void PoolBar() {
        if (hpBars != null) {
            GlobalBehaviour<HpBarMgr>.Instance.Recycle(hpBars);
            hpBars = null;
        }
    }

    public void SetHpNew(float percent) {
        if (hpBars != null) {
            hpBars.ValueF = percent;
        }
    }
}

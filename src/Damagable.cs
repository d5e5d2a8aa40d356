using UnityEngine;

/// <summary>
/// Health, damage and the health bar over the head; Die runs when health reaches 0.
/// </summary>
public class Damagable : MonoBehaviour {
    protected EnergyBar hpBars;

    public float Health { get; set; }
    public float HealthMax { get; set; }

    public bool IsDead {
        get { return Health <= 0f; }
    }

    public virtual void Die() {
        throw new System.NotImplementedException();
    }

    public virtual void ApplyDamage(float dmg, EDamageSource source, bool overTime = false) {
        throw new System.NotImplementedException();
    }

    protected virtual void Hit(float dmg, bool overTime) {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Takes a bar from the bar pool and puts it over head (null keeps it where it is).
    /// </summary>
    public void GetHpBar(Transform head) {
        throw new System.NotImplementedException();
    }

    public void PoolBar() {
        throw new System.NotImplementedException();
    }

    public void SetHpNew(float percent) {
        if (hpBars != null) {
            hpBars.ValueF = percent;
        }
    }
}

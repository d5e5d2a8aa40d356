using UnityEngine;

/// <summary>
/// Heals the other aliens now and then (UnitMgr.HealEnemies).
/// </summary>
public class StatusHealer : StatusEffect {
    [SerializeField]
    private float Interval = 4f;

    private void Update() {
        timer += Time.deltaTime;
        if (timer >= Interval) {
            timer = 0f;
            GlobalBehaviour<UnitMgr>.Instance.HealEnemies(owner);
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lightning: strikes with the level's Damage at most its Bolts aliens on screen on the rail (or,
/// if the spell selects columns, the column) of the cursor, the nearest the cursor first, and shows
/// its bolt there for a moment. The cast's power has no role.
/// </summary>
public class SpellCastLightning : SpellCastBase {
    [SerializeField]
    private SpriteRenderer BoltRef;
    [SerializeField]
    private float BoltTime = 0.3f;

    public override void Cast(Vector3 pos, float power) {
        bool column = GlobalBehaviour<PlayerSpells>.Instance.Slots[SpellBook.LightningId].Spell.SelectColumn;
        UnitMgr units = GlobalBehaviour<UnitMgr>.Instance;
        List<UnitRefs> struck = new List<UnitRefs>();
        for (int i = units.UsedCount - 1; i >= 0; i--) {
            UnitRefs unit = units.GetUsed(i);
            float dist = column ? unit.tr.position.x - pos.x : unit.tr.position.y - pos.y;
            // Within half a rail, as UnitCollisions tells rails apart.
            if (unit.IsAlien && unit.OnScreen && !unit.DamagableRef.IsDead && Mathf.Abs(dist) < 0.5f) {
                struck.Add(unit);
            }
        }
        struck.Sort((a, b) => Vector2.Distance(a.tr.position, pos).CompareTo(Vector2.Distance(b.tr.position, pos)));
        float damage = SpellValue(SpellBook.LightningId, false);
        float bolts = SpellValue(SpellBook.LightningId, true);
        for (int i = 0; i < struck.Count && i < bolts; i++) {
            struck[i].DamagableRef.ApplyDamage(damage, EDamageSource.Spell);
        }
        BoltRef.transform.position = pos;
        StartCoroutine(ShowBolt());
    }

    private IEnumerator ShowBolt() {
        BoltRef.enabled = true;
        yield return new WaitForSeconds(BoltTime);
        BoltRef.enabled = false;
    }
}

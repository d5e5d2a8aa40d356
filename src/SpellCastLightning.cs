using System.Collections;
using UnityEngine;

/// <summary>
/// Lightning: strikes every alien on screen on the rail (or, if the spell selects columns, the
/// column) of the cursor, and shows its bolt there for a moment.
/// </summary>
public class SpellCastLightning : SpellCastBase {
    [SerializeField]
    private SpriteRenderer BoltRef;
    [SerializeField]
    private float BoltTime = 0.3f;

    public override void Cast(Vector3 pos, float power) {
        bool column = GlobalBehaviour<PlayerSpells>.Instance.Slots[SpellBook.LightningId].Spell.SelectColumn;
        UnitMgr units = GlobalBehaviour<UnitMgr>.Instance;
        for (int i = units.UsedCount - 1; i >= 0; i--) {
            UnitRefs unit = units.GetUsed(i);
            float dist = column ? unit.tr.position.x - pos.x : unit.tr.position.y - pos.y;
            // Within half a rail, as UnitCollisions tells rails apart.
            if (unit.IsAlien && unit.OnScreen && !unit.DamagableRef.IsDead && Mathf.Abs(dist) < 0.5f) {
                unit.DamagableRef.ApplyDamage(power, EDamageSource.Spell);
            }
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

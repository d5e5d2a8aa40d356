/*
 * Restricts the spells without showing a step. All three spell slots are disabled and the
 * Lightning and Blizzard heroes hidden. WaitForShow then ends without calling Open, so no tutorial
 * screen is pushed.
 */
using System.Collections;
using UnityEngine;

public class TutTestDisableAll : TutorialEntry {
    public override IEnumerator WaitForShow() {
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.FireballId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.BlizzardId);

        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.LightningId);
        GlobalBehaviour<PlayerSpells>.Instance.HeroesRef.Hide(SpellBook.BlizzardId);

        yield break;
    }

    protected override void Prepare(TutorialContext context) {
    }

    protected override void Cleanup(TutorialContext context) {
    }

    protected override void Tick(TutorialContext context) {
    }
}

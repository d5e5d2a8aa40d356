/*
 * Disables the Lightning and Blizzard spell slots and hides both heroes, leaving Fireball usable.
 * WaitForShow ends without calling Open, so no screen is shown.
 */
using System.Collections;
using UnityEngine;

public class TutTestDisableLB : TutorialEntry {
    public override IEnumerator WaitForShow() {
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

/*
 * Disables only the Blizzard spell slot and hides its hero, then ends at once without calling
 * Open, so no tutorial screen appears.
 */
using System.Collections;
using UnityEngine;

public class TutTestDisableB : TutorialEntry {
    public override IEnumerator WaitForShow() {
        GlobalBehaviour<PlayerSpells>.Instance.DisableSlot(SpellBook.BlizzardId);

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

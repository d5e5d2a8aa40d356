/*
 * Does nothing: WaitForShow ends at once without calling Open, leaving every spell as it was.
 */
using System.Collections;
using UnityEngine;

public class TutTestNothing : TutorialEntry {
    public override IEnumerator WaitForShow() {
        yield break;
    }

    protected override void Prepare(TutorialContext context) {
    }

    protected override void Cleanup(TutorialContext context) {
    }

    protected override void Tick(TutorialContext context) {
    }
}

/*
 * Base class for tutorial steps. A subclass's WaitForShow decides when to call Open, which
 * registers the entry with the gameplay or menu tutorial screen and pushes that screen. Show runs
 * Prepare, then Tick once per frame until TutorialClosed clears the flag, then Cleanup.
 */
using DG.Tweening;
using System;
using System.Collections;

[Serializable]
public abstract class TutorialEntry : InfoEntry<TutorialContext> {
    /// <summary>
    /// Speed, in units per second, for the speed-based hand tweens.
    /// </summary>
    protected static readonly float HandSpeed = 500f;
    protected static readonly DG.Tweening.Ease HandEase = DG.Tweening.Ease.InOutCirc;

    protected string LabelText = "Tutorial";

    protected TutorialEntry() : base() { }

    public IEnumerator Show(TutorialContext context) {
        waitingForClose = true;

        Prepare(context);

        while (waitingForClose) {
            Tick(context);
            yield return null;
        }

        Cleanup(context);
    }

    public void TutorialClosed() {
        waitingForClose = false;
    }

    protected override void Open() {
        if (Scenes.IsLoaded(Scenes.Gameplay)) {
            ScreenTutorial.SetTutorial(this);
            GlobalBehaviour<ScreenMgrGame>.Instance.Push(GlobalBehaviour<ScreenMgrGame>.Instance.ScrTutorial);
        }
        else {
            ScreenMenuTutorial.SetTutorial(this);
            GlobalBehaviour<ScreenMgrMenu>.Instance.Push(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrTutorial);
        }
    }
}

/*
 * Handles the Escape key for the screen on the same object: while that screen is on top of
 * ScreenMgrGame, Escape either pops it or pushes ScreenTarget.
 */
using UnityEngine;

public class PlayerBack : MonoBehaviour {
    [SerializeField]
    private bool Everytime = true;
    [SerializeField]
    private bool Pop = false;

    private bool once;

    [SerializeField]
    private ScreenBase ScreenTarget = null;
    private ScreenBase screenThis;

    private void Start() {
        // With Everytime off, once allows exactly one handled press; with Everytime on, once has
        // no effect.
        once = !Everytime;
        screenThis = GetComponent<ScreenBase>();
    }

    private void Update() {
        if (!GlobalBehaviour<ScreenMgrGame>.Instance.IsOnTop(screenThis)) return;

        if (once || Everytime) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                once = false;
                if (Pop) {
                    GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
                } else {
                    GlobalBehaviour<ScreenMgrGame>.Instance.Push(ScreenTarget);
                }
            }
        }
    }
}

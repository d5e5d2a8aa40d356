using UnityEngine;

/// <summary>
/// ScreenMgrGame's tutorial screen: opening it shows the entry that SetTutorial chose on the
/// context it holds, and the entry's Cleanup pops it. The game's time stands still while it is up.
/// </summary>
public class ScreenTutorial : ScreenMenuBase
{
    private static TutorialEntry tutorial;

    [SerializeField]
    private TutorialContext ContextRef;

    private TutorialEntry shown;

    public static void SetTutorial(TutorialEntry entry)
    {
        tutorial = entry;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        Time.timeScale = 0f;
        // Opened again after a screen over it closed, the entry shown goes on.
        if (shown != tutorial)
        {
            shown = tutorial;
            // The manager runs it, as it stays active while another screen covers this one.
            GlobalBehaviour<ScreenMgrGame>.Instance.StartCoroutine(tutorial.Show(ContextRef));
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Hides the hints that the entries put up.
    /// </summary>
    public void ClearHelps()
    {
        TutorialContext c = ContextRef;
        foreach (Component help in new Component[] { c.Hand1Ref, c.Hand2Ref, c.Hand1OppositeRef, c.FakeSpriteRef, c.FakeSpriteRef2,
            c.ArrowDirRef, c.TargetRef, c.SpellGlowRef, c.LabelBottomRef })
        {
            help.gameObject.SetActive(false);
        }
    }
}

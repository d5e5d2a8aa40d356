using UnityEngine;

/// <summary>
/// ScreenMgrMenu's tutorial screen: opening it shows the entry that SetTutorial chose on the
/// menu's context, and the entry's Cleanup pops it.
/// </summary>
public class ScreenMenuTutorial : ScreenMenuBase
{
    private static TutorialEntry tutorial;

    [SerializeField]
    private TutorialContext ContextRef;

    private TutorialEntry shown;

    public TutorialEntry TutorialCurrent => tutorial;

    public static void SetTutorial(TutorialEntry entry)
    {
        tutorial = entry;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Opened again after a screen over it closed, the entry shown goes on.
        if (shown != tutorial)
        {
            shown = tutorial;
            // Not every entry hides the arrow and the bottom line that it leaves behind.
            ContextRef.ArrowRef.gameObject.SetActive(false);
            ContextRef.LabelBottomRef.gameObject.SetActive(false);
            // The manager runs it, as it stays active while another screen covers this one.
            GlobalBehaviour<ScreenMgrMenu>.Instance.StartCoroutine(tutorial.Show(ContextRef));
        }
    }
}

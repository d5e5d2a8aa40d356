/// <summary>
/// ScreenMgrMenu's tutorial screen; it shows the entry that SetTutorial chose.
/// </summary>
public class ScreenMenuTutorial : ScreenMenuBase
{
    private static TutorialEntry tutorial;

    public TutorialEntry TutorialCurrent => tutorial;

    public static void SetTutorial(TutorialEntry entry)
    {
        tutorial = entry;
    }
}

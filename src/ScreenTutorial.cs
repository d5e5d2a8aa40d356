/// <summary>
/// ScreenMgrGame's tutorial screen; it shows the entry that SetTutorial chose.
/// </summary>
public class ScreenTutorial : ScreenMenuBase
{
    private static TutorialEntry tutorial;

    public static void SetTutorial(TutorialEntry entry)
    {
        tutorial = entry;
    }
}

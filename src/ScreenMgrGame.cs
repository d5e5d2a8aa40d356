/// <summary>
/// The Gameplay scene's screen stack and its screens.
/// </summary>
public class ScreenMgrGame : ScreenMgrBase<ScreenMgrGame, ScreenBase>
{
    public ScreenBase ScrCompleted;
    public ScreenBase ScrGameover;
    public ScreenTutorial ScrTutorial;
    public Shop ScrShop;

    public bool ClearHelps = true;
}

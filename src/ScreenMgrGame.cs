/// <summary>
/// The Gameplay scene's screen stack and its screens; the HUD lies at the bottom from the start.
/// </summary>
public class ScreenMgrGame : ScreenMgrBase<ScreenMgrGame, ScreenBase>
{
    public ScreenBase ScrHud;
    public ScreenBase ScrCompleted;
    public ScreenBase ScrGameover;
    public ScreenTutorial ScrTutorial;
    public Shop ScrShop;

    // While false, pops leave the tutorial's hints up.
    public bool ClearHelps = true;

    private void Awake()
    {
        InitInstance();
    }

    private void Start()
    {
        Push(ScrHud);
    }

    public override void Pop()
    {
        base.Pop();
        if (ClearHelps)
        {
            ScrTutorial.ClearHelps();
        }
    }
}

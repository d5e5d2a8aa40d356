/// <summary>
/// The title screen: its window's next opens the map, its back gives way to the exit question.
/// </summary>
public class ScreenMenuTitle : ScreenMenuBase
{
    public override void OnOpen()
    {
        base.OnOpen();
        WindowRef.OnNextClicked += Window_OnNextClicked;
        WindowRef.OnBackClicked += Window_OnBackClicked;
    }

    public override void OnClose()
    {
        WindowRef.OnNextClicked -= Window_OnNextClicked;
        WindowRef.OnBackClicked -= Window_OnBackClicked;
        base.OnClose();
    }

    private void Window_OnNextClicked()
    {
        ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
        mgr.Push(mgr.ScrLevelSelect);
    }

    private void Window_OnBackClicked()
    {
        // The question takes the title's place; its cancel pushes the title again.
        ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
        mgr.Pop();
        mgr.Push(mgr.ScrAreYouSure);
    }
}

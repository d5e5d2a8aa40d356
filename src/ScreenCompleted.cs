/// <summary>
/// The end-of-level screen, for a win and for a loss.
/// </summary>
public class ScreenCompleted : ScreenMenuBase
{
    private bool won;

    public void SetWon(bool won)
    {
        this.won = won;
    }
}

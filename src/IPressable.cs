/// <summary>
/// Something a finger presses and lifts; fake touches (tutorial hints) skip the listeners.
/// </summary>
public interface IPressable {
    void TouchDown(bool fake = false);
    void TouchUp(bool fake = false);
}

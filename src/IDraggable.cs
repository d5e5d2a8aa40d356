using UnityEngine;

/// <summary>
/// A pressable thing that, once the press is held, follows the finger until the drag ends.
/// </summary>
public interface IDraggable : IPressable {
    void TouchDragStarted();
    void TouchDragged(Vector3 posNew);
    void TouchDragEnded();
}

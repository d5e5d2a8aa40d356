using UnityEngine;
using Lean;

/// <summary>
/// One way of reading the fingers; PlayerInput hands each finger event to the mode that is on.
/// </summary>
public interface IInputMode {
    bool On { get; set; }

    void Init(PlayerInput input, Camera camGui);

    void OnFingerDown(LeanFinger finger);
    void OnFingerDragged(LeanFinger finger);
    void OnFingerHeldDown(LeanFinger finger);
    void OnFingerUp(LeanFinger finger);
    void OnPinch(float pinchRelative);
}

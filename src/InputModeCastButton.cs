/*
 * Provides a cast-button input mode. Its On flag maps straight to the component's enabled state,
 * and Init and every finger or pinch callback do nothing.
 */
using UnityEngine;

public class InputModeCastButton : MonoBehaviour, IInputMode
{
	public bool On
    {
        get { return enabled; }
        set { enabled = value; }
    }

	void Start ()
	{
		
	}

    public void Init(PlayerInput input, Camera camGui)
	{
		
    }

	public void OnFingerDown(Lean.LeanFinger finger) {}
	public void OnFingerDragged (Lean.LeanFinger finger) {}
	public void OnFingerHeldDown(Lean.LeanFinger finger) {}
	public void OnFingerUp(Lean.LeanFinger finger) {}
	public void OnPinch(float pinchRelative) {}
}

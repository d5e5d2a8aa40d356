/*
 * Screen whose Next button pops the top of the game screen manager, not the menu one.
 */
using UnityEngine;

public class ScreenMenuMoreGold : ScreenMenuBase
{
	public override void OnOpen()
	{
		base.OnOpen();
		WindowRef.OnNextClicked += Continue;
	}

	public override void OnClose()
	{
		base.OnClose();
		WindowRef.OnNextClicked -= Continue;
	}

	public void Continue()
	{
		GlobalBehaviour<ScreenMgrGame>.Instance.Pop();
	}
}

/*
 * Quit confirmation screen. While it is open, the shared window's restart button cancels and its
 * next button confirms. Cancel swaps this screen for the title screen. Confirm saves the profile
 * and the settings before loading the exit scene.
 */
using WelnoRio;
using UnityEngine;

public class ScreenMenuAreYouSure : ScreenMenuBase
{
	public override void OnOpen()
	{
		base.OnOpen();
		WindowRef.OnRestartClicked += Window_OnCancelClicked;
		WindowRef.OnNextClicked += Window_OnOkClicked;
	}

	public override void OnClose()
	{
		// Unhooking on close keeps another screen that uses the same window from firing these
		// handlers.
		WindowRef.OnRestartClicked -= Window_OnCancelClicked;
		WindowRef.OnNextClicked -= Window_OnOkClicked;

		base.OnClose();
	}

	private void Window_OnCancelClicked()
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
		GlobalBehaviour<ScreenMgrMenu>.Instance.Push(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrTitle);
	}

	private void Window_OnOkClicked()
	{
		GlobalBehaviour<ProfileLoader>.Instance.Save();
		GlobalBehaviour<SettingsLoader>.Instance.Save();
		PrivevioLoader.LoadScene(Scenes.Exit);
	}
}

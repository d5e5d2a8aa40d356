/*
 * Settings screen. Back, restart and next all pop it, and the achievements button and a
 * services-off marker follow the game-services connection state. The handler is subscribed on open
 * and also called once right away, so the buttons match the current state. The services button
 * toggles the connection and sets PrivevioGameServices.Disabled to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenMenuSettings : ScreenMenuBase
{
	[SerializeField]
	private Button buttonAchievements;

	[SerializeField]
	private GameObject buttonServicesDisable;

	private bool GameServiceConnected => GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.IsConnected;

	public override void OnOpen()
	{
		base.OnOpen();
		WindowRef.OnBackClicked += Buttons_OnBackClicked;
		WindowRef.OnRestartClicked += Buttons_OnBackClicked;
		WindowRef.OnNextClicked += Buttons_OnBackClicked;
		GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.OnConnectedChanged += GameServicesRef_OnConnectedChanged;
		GameServicesRef_OnConnectedChanged(GameServiceConnected);
	}

	private void GameServicesRef_OnConnectedChanged(bool isConnected)
	{
		// When connected, achievements are clickable and the marker is hidden; when disconnected,
		// the reverse applies.
		buttonAchievements.interactable = isConnected;
		buttonServicesDisable.SetActive(!isConnected);
	}

	public override void OnClose()
	{
		base.OnClose();
		WindowRef.OnBackClicked -= Buttons_OnBackClicked;
		WindowRef.OnRestartClicked -= Buttons_OnBackClicked;
		WindowRef.OnNextClicked -= Buttons_OnBackClicked;
		GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.OnConnectedChanged -= GameServicesRef_OnConnectedChanged;
	}

	private void Buttons_OnBackClicked()
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	public void Achievements_OnClicked()
	{
		if (GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.IsConnected)
		{
			GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.ShowAchievements();
		}
	}

	public void Services_OnClicked()
	{
		// Disconnecting sets Disabled to true, and connecting clears it, before the service call
		// in each case.
		if (GameServiceConnected)
		{
			PrivevioGameServices.Disabled = true;
			GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.Disconnect();
		}
		else
		{
			PrivevioGameServices.Disabled = false;
			GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.Connect();
		}
	}
}

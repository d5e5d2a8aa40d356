/*
 * Rewarded-ad screen. On open it shows a connecting message; after 0.25 s it opens the more-games
 * page if that should be shown, or else shows the ad if one is ready. GetReward records the
 * outcome for the screen that pushed this one, and each result path pops the screen 0.1 s later.
 * If the app has not paused by 3 s after opening, the label switches to the connection error.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class ScreenMenuRewardAd : ScreenMenuBase
{
	private static readonly string zoneId = "rewardedVideoZone";

	private static readonly string textConnecting = "Connecting...";

	private static readonly string textError = "Internet connection required.";

	[SerializeField]
	private TMPro.TextMeshProUGUI LabelError;

	private Profile profile;

	private bool paused;

	public bool GetReward { get; private set; }

	public override void OnOpen()
	{
		GetReward = false;
		paused = false;
		LabelError.gameObject.SetActive(true);
		LabelError.text = textConnecting;
		StartCoroutine(ShowDelayed());
		base.OnOpen();
	}

	public static bool ShowX2 => true;

	/// <summary>
	/// Any pause notice sets the flag, which stops the later error text from replacing the message.
	/// </summary>
	private void OnApplicationPause()
	{
		paused = true;
	}

	private IEnumerator ShowDelayed()
	{
		yield return new WaitForSecondsUnscaled(0.25f);
		if (PrivevioMoreGamesOpener.ShouldShowMoreGames)
		{
			PrivevioMoreGamesOpener.OnClosed += PrivevioMoreGames_OnClosed;
			PrivevioMoreGamesOpener.Open();
		}
		else if (Advertisement.IsReady(zoneId))
		{
			ShowOptions options = new ShowOptions
			{
				resultCallback = HandleShowResult
			};
			Advertisement.Show(zoneId, options);
		}
		yield return new WaitForSecondsUnscaled(2.75f);
		if (!paused)
		{
			LabelError.text = textError;
		}
	}

	private void PrivevioMoreGames_OnClosed(bool clicked)
	{
		// Closing the more-games page counts as a reward whether or not it was clicked.
		GetReward = true;
		StartCoroutine(CloseDelayed());
		LabelError.gameObject.SetActive(false);
		PrivevioMoreGamesOpener.OnClosed -= PrivevioMoreGames_OnClosed;
	}

	private IEnumerator CloseDelayed()
	{
		yield return new WaitForSecondsUnscaled(0.1f);
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			LabelError.gameObject.SetActive(false);
			GetReward = true;
			break;
		case ShowResult.Skipped:
			LabelError.gameObject.SetActive(false);
			GetReward = false;
			break;
		// On failure the label stays visible and shows the error text.
		case ShowResult.Failed:
			GetReward = false;
			LabelError.text = textError;
			break;
		}
		StartCoroutine(CloseDelayed());
	}
}

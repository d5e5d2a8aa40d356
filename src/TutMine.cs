/*
 * Tutorial step for the first gold mine, shown once that mine is unlocked. It waits for the
 * level-select screen to be on top, turns on the coin display, and lifts the mine button into the
 * tutorial overlay under an arrow. While paused, the button offers a fixed prize. Clicking it adds
 * that prize to gold and closes the tutorial. Cleanup unhooks the click, returns the button,
 * unpauses it with the mine's accumulated gold, marks the tutorial as done, saves, pops the screen
 * and hides the coins.
 */
using System.Collections;
using WelnoRio;
using UnityEngine;

public class TutMine : TutorialEntry
{
	private Profile profile;
	private UiButtonCollectGold mine;
	private RectTransform mineParentOld;
	private Vector3 posOld = Vector3.zero;
	private TweenPositionCurve arrow;
	/// <summary>
	/// Gold granted by the click. Prepare lowers it to 1 when TutMine is already set, so only the
	/// first completion pays 100.
	/// </summary>
	private int prize = 100;

	public override IEnumerator WaitForShow ()
	{
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		bool unlocked = profile.GoldMineUnlocked[0].Value;

		// Gold mine not unlocked yet
		if(!unlocked)
		{
			yield break;
		}

		while(!GlobalBehaviour<ScreenMgrMenu>.Instance.IsOnTop(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrLevelSelect))
		{
			yield return new WaitForSecondsUnscaled(0.33f);
		}

		GlobalBehaviour<ScreenMgrMenu>.Instance.ScrTutorial.ShowCoins = true;

		Open();
	}

	protected override void Prepare (TutorialContext context)
	{
		context.SetText("Well done!\nYou can grab gold from the captured gold mine");

		mine = GlobalBehaviour<CollectGoldMgr>.Instance.GetMineButton(0);
		mineParentOld = mine.Rect.parent as RectTransform;
		posOld = mine.Rect.position;
		// Local values are kept on reparenting, so DelayedPosition puts the button back at posOld
		// 0.1 s later.
		mine.Rect.SetParent(context.RootRef, false);

		arrow = context.ArrowRef;
		arrow.Dir = TweenPositionCurve.Direction.Vertical;
		arrow.Rect.SetAsLastSibling();

		if(profile.TutMine.Value)
		{
			prize = 1;
		}

		mine.StartCoroutine(DelayedPosition(context));
		mine.ChangePaused(true, prize);
		// This handler is removed in Cleanup.
		mine.OnClicked += Mine_OnClicked;
	}

	void Mine_OnClicked ()
	{
		// The prize is added directly to the profile's gold before the tutorial closes.
		profile.Gold.Value += prize;
		TutorialClosed();
	}

	System.Collections.IEnumerator DelayedPosition(TutorialContext context)
	{
		yield return new WaitForSecondsUnscaled(0.1f);

		mine.Rect.position = posOld;
		arrow.Rect.position = posOld;
		arrow.Rect.eulerAngles = new Vector3(0f, 0f, -90f);
		arrow.Rect.localScale = new Vector3(1f, 1f, 1f);
		arrow.gameObject.SetActive(true);
	}

	protected override void Cleanup (TutorialContext context)
	{
		mine.OnClicked -= Mine_OnClicked;
		mine.Rect.SetParent(mineParentOld, true);
		mine.Rect.position = posOld;
		// The button is unpaused with the mine's stored amount, replacing the tutorial prize.
		mine.ChangePaused(false, GlobalBehaviour<CollectGoldMgr>.Instance.GetMine(0).AccumulatedGold);

		profile.TutMine.Value = true;
		profile.Save();

		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();

		GlobalBehaviour<ScreenMgrMenu>.Instance.ScrTutorial.ShowCoins = false;
	}

	protected override void Tick (TutorialContext context)
	{
		// NoOp
	}
}

/*
 * Tutorial step that points at the first map dot with an earned reward. WaitForShow finds the
 * lowest level with a reward, makes that dot non-interactable, and waits until the level-select
 * screen is on top before opening. Prepare lifts the dot into the tutorial overlay and shows an
 * arrow. Opening the reward screen clears the text and hides the arrow, and closing it ends the
 * tutorial. Cleanup unhooks the events, puts the dot back, marks the tutorial as done, saves and
 * pops the tutorial screen.
 */
using WelnoRio;
using UnityEngine;

public class TutGetReward : TutorialEntry
{
	private Profile profile;
	private LevelButton mapDot;
	private RectTransform mapDotParentOld;
	private Vector3 posOld = Vector3.zero;
	private TweenPositionCurve arrow;
	private int rewardId = -1;

	TutorialContext contextTmp;

	public override System.Collections.IEnumerator WaitForShow ()
	{
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;

		bool anyRewards = false;
		// Reset on every call, so a stale id from an earlier check is never used.
		rewardId = -1;

		// Find when the first reward has been earned
		for(int i = 0; i < LevelMgr.LevelMax; i++)
		{
			if(profile.HasReward(i))
			{
				rewardId = i;
				anyRewards = true;
				break;
			}
		}

		// No rewards earned yet
		if(!anyRewards)
		{
			yield break;
		}

		mapDot = GlobalBehaviour<ScreenMgrMenu>.Instance.ScrLevelSelect.GetButton(rewardId);
		// The dot stays locked until Prepare, so it can't be clicked before the tutorial is
		// showing.
		mapDot.Interactable = false;

		while(!GlobalBehaviour<ScreenMgrMenu>.Instance.IsOnTop(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrLevelSelect))
		{
			yield return new WaitForSecondsUnscaled(0.33f);
		}

		// A short pause after the screen reaches the top before the tutorial opens.
		yield return new WaitForSecondsUnscaled(0.25f);

		Open();
	}

	protected override void Prepare (TutorialContext context)
	{
		context.SetText("Click on the chest");
		context.SetTextBottom("to collect your first reward");

		mapDotParentOld = mapDot.Rect.parent as RectTransform;
		posOld = mapDot.Rect.position;
		// Reparenting with worldPositionStays false keeps the local values, so the dot moves;
		// DelayedPosition sets posOld back 0.1 s later and puts the arrow there.
		mapDot.Rect.SetParent(context.RootRef, false);

		arrow = context.ArrowRef;
		arrow.Dir = TweenPositionCurve.Direction.Vertical;
		arrow.Rect.SetAsLastSibling();
		mapDot.StartCoroutine(DelayedPosition(context));

		mapDot.Interactable = true;

		// Kept so the reward-screen handler can clear the text; it is set to null once the screen
		// opens.
		contextTmp = context;

		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened += ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed += ScreenMgrMenu_OnScreenClosed;
	}

	System.Collections.IEnumerator DelayedPosition(TutorialContext context)
	{
		yield return new WaitForSecondsUnscaled(0.1f);

		mapDot.Rect.position = posOld;
		arrow.Rect.position = posOld;
		arrow.Rect.eulerAngles = new Vector3(0f, 0f, -90f);
		arrow.Rect.localScale = new Vector3(1f, 1f, 1f);
		arrow.gameObject.SetActive(true);
	}

	void ScreenMgrMenu_OnScreenOpened (ScreenBase scr)
	{
		if (scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrReward)
		{
			contextTmp.SetText(string.Empty);
			contextTmp = null;

			arrow.gameObject.SetActive(false);
		}
	}

	void ScreenMgrMenu_OnScreenClosed (ScreenBase scr)
	{
		if (scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrReward)
		{
			TutorialClosed();
		}
	}

	protected override void Cleanup (TutorialContext context)
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened -= ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScreenMgrMenu_OnScreenClosed;

		// Reparents while keeping the world position, then sets the saved position again.
		mapDot.Rect.SetParent(mapDotParentOld, true);
		mapDot.Rect.position = posOld;

		// Setting this flag records the step as complete before the profile is saved.
		profile.TutGetReward.Value = true;
		profile.Save();

		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	protected override void Tick (TutorialContext context)
	{
		// NoOp
	}
}

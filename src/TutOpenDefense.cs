/*
 * Tutorial step that points the player to the defense button once any spell is unlocked.
 * WaitForShow waits until the button is active and its TweenPosition has finished, then waits
 * another 0.1 s before opening. Prepare narrows the tutorial label, lifts the button into the
 * overlay, and puts the arrow at the context's defense marker. Opening the defense screen clears
 * the text and hides the arrow, and closing it ends the tutorial. Cleanup restores the label size,
 * hides the arrow, returns the button to its parent and anchored position, marks the tutorial as
 * done, saves and pops.
 */
using System.Collections;
using WelnoRio;
using UnityEngine;
using UnityEngine.UI;

public class TutOpenDefense : TutorialEntry
{
	private Vector3 posOld = Vector3.zero;
	/// <summary>
	/// Holds the label's sizeDelta from before Prepare so Cleanup can restore it.
	/// </summary>
	private Vector2 sizeDeltaOld = Vector3.zero;
	private Profile profile;
	private Button butDefense;
	private RectTransform rectDefense;
	private RectTransform butShopParentOld;
	private TweenPosition tweenDefense;
	private TweenPositionCurve arrow;
	/// <summary>
	/// Set by the tween's completion listener; WaitForShow polls it every 0.1 s.
	/// </summary>
	private bool tweenEnded = false;

	TutorialContext contextTmp;

	public override IEnumerator WaitForShow ()
	{
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;

		if(!profile.AnySpellUnlocked)
		{
			yield break;
		}

		butDefense = GlobalBehaviour<ScreenMgrMenu>.Instance.DefenseOverlay;
		rectDefense = butDefense.GetComponent<RectTransform>();
		tweenDefense = butDefense.GetComponent<TweenPosition>();
		// The listener removes itself when it runs, so it reacts to a single completion.
		tweenDefense.OnComplete.AddListener(TweenDefense_OnComplete);

		// Polls in unscaled time, so waiting also works while the game is paused.
		while(!butDefense.isActiveAndEnabled)
		{
			yield return new WaitForSecondsUnscaled(0.1f);
		}

		while(!tweenEnded)
		{
			yield return new WaitForSecondsUnscaled(0.1f);
		}

		yield return new WaitForSecondsUnscaled(0.1f);

		Open();
	}

	void TweenDefense_OnComplete ()
	{
		tweenEnded = true;
		tweenDefense.OnComplete.RemoveListener(TweenDefense_OnComplete);
	}

	protected override void Prepare(TutorialContext context)
	{
		context.SetText("Tap to upgrade your defenses");
		sizeDeltaOld = context.LabelRef.rectTransform.sizeDelta;
		// Rect size is the anchor span plus sizeDelta, so (-300, 0) makes the label 300 px
		// narrower than its anchors.
		context.LabelRef.rectTransform.sizeDelta = new Vector2(-300f, 0f);

		butShopParentOld = rectDefense.parent as RectTransform;
		posOld = rectDefense.anchoredPosition3D;
		// With worldPositionStays false the old anchored values are kept. DelayedPosition then
		// adds the old parent's anchoredPosition3D one frame later.
		rectDefense.SetParent(context.RootRef, false);

		arrow = context.ArrowRef;
		arrow.Rect.SetAsLastSibling();
		butDefense.StartCoroutine(DelayedPosition(context));

		contextTmp = context;

		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened += ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed += ScreenMgrMenu_OnScreenClosed;
	}

	IEnumerator DelayedPosition(TutorialContext context)
	{
		// Waits one frame after reparenting before positioning the button and arrow.
		yield return null;

		rectDefense.anchoredPosition3D = posOld + butShopParentOld.anchoredPosition3D;
		arrow.Rect.position = context.ArrowDefenseRef.position;
		arrow.gameObject.SetActive(true);
	}

	void ScreenMgrMenu_OnScreenOpened (ScreenBase scr)
	{
		if(scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrDefense)
		{
			// Only the first defense-screen open finds contextTmp set, and the reference is
			// dropped here.
			contextTmp.SetText(string.Empty);
			contextTmp = null;

			arrow.gameObject.SetActive(false);
		}
	}

	void ScreenMgrMenu_OnScreenClosed (ScreenBase scr)
	{
		if(scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrDefense)
		{
			TutorialClosed();
		}
	}

	protected override void Cleanup(TutorialContext context)
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened -= ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScreenMgrMenu_OnScreenClosed;

		context.LabelRef.rectTransform.sizeDelta = sizeDeltaOld;
		context.ArrowRef.gameObject.SetActive(false);
		// Reparents while keeping the world position, then sets the anchored position saved before
		// the tutorial back.
		rectDefense.SetParent(butShopParentOld, true);
		rectDefense.anchoredPosition3D = posOld;

		profile.TutOpenDefense.Value = true;
		profile.Save();

		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	protected override void Tick(TutorialContext context)
	{
		// NoOp
	}
}

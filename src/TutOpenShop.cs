/*
 * Tutorial step that points the player to the shop button once any spell is unlocked. WaitForShow
 * waits until the button is active and its TweenPosition has finished, then waits another 0.1 s
 * before opening. Prepare narrows the tutorial label, lifts the button into the overlay, and puts
 * the arrow at the context's shop marker. Opening the shop grants gold if this tutorial was never
 * completed, clears the text and hides the arrow; closing the shop ends the tutorial. Cleanup
 * restores the label, arrow and button, marks the tutorial as done, saves and pops.
 */
using System.Collections;
using WelnoRio;
using UnityEngine;
using UnityEngine.UI;

public class TutOpenShop : TutorialEntry
{
	/// <summary>
	/// Gold granted when the shop is opened during this tutorial.
	/// </summary>
	private const int prize = 100;
	private Vector3 posOld = Vector3.zero;
	/// <summary>
	/// Holds the label's sizeDelta from before Prepare so Cleanup can restore it.
	/// </summary>
	private Vector2 sizeDeltaOld = Vector3.zero;
	private Profile profile;
	private Button butShop;
	private RectTransform rectShop;
	private RectTransform butShopParentOld;
	private TweenPosition tweenShop;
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

		butShop = GlobalBehaviour<ScreenMgrMenu>.Instance.ShopOverlay;
		rectShop = butShop.GetComponent<RectTransform>();
		tweenShop = butShop.GetComponent<TweenPosition>();
		// The listener removes itself when it runs, so it reacts to a single completion.
		tweenShop.OnComplete.AddListener(TweenShop_OnComplete);

		while(!butShop.isActiveAndEnabled)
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

	void TweenShop_OnComplete ()
	{
		tweenEnded = true;
		tweenShop.OnComplete.RemoveListener(TweenShop_OnComplete);
	}

	protected override void Prepare(TutorialContext context)
	{
		context.SetText("Tap to buy or upgrade your spells");
		sizeDeltaOld = context.LabelRef.rectTransform.sizeDelta;
		// Rect size is the anchor span plus sizeDelta, so (-300, 0) makes the label 300 px
		// narrower than its anchors.
		context.LabelRef.rectTransform.sizeDelta = new Vector2(-300f, 0f);

		butShopParentOld = rectShop.parent as RectTransform;
		posOld = rectShop.anchoredPosition3D;
		// With worldPositionStays false the old anchored values are kept. DelayedPosition then
		// adds the old parent's anchoredPosition3D one frame later.
		rectShop.SetParent(context.RootRef, false);

		arrow = context.ArrowRef;
		arrow.Rect.SetAsLastSibling();
		butShop.StartCoroutine(DelayedPosition(context));

		contextTmp = context;

		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened += ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed += ScreenMgrMenu_OnScreenClosed;
	}

	IEnumerator DelayedPosition(TutorialContext context)
	{
		// Waits one frame after reparenting before positioning the button and arrow.
		yield return null;

		rectShop.anchoredPosition3D = posOld + butShopParentOld.anchoredPosition3D;
		arrow.Rect.position = context.ArrowShopRef.position;
		arrow.gameObject.SetActive(true);
	}

	void ScreenMgrMenu_OnScreenOpened (ScreenBase scr)
	{
		if(scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrShop)
		{
			// TutOpenShop is set only in Cleanup, so gold is granted only while the tutorial has
			// never been completed.
			if(!profile.TutOpenShop.Value)
			{
				profile.Gold.Value += prize;
			}

			contextTmp.SetText(string.Empty);
			contextTmp = null;

			arrow.gameObject.SetActive(false);
		}
	}

	void ScreenMgrMenu_OnScreenClosed (ScreenBase scr)
	{
		if(scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrShop)
		{
			// Closing the shop screen triggers Cleanup through the base tutorial flow.
			TutorialClosed();
		}
	}

	protected override void Cleanup(TutorialContext context)
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened -= ScreenMgrMenu_OnScreenOpened;
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScreenMgrMenu_OnScreenClosed;

		context.LabelRef.rectTransform.sizeDelta = sizeDeltaOld;
		context.ArrowRef.gameObject.SetActive(false);
		// Returns the button under its first parent with its local values, then sets the saved
		// anchored position again.
		rectShop.SetParent(butShopParentOld, false);
		rectShop.anchoredPosition3D = posOld;

		profile.TutOpenShop.Value = true;
		profile.Save();

		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	protected override void Tick(TutorialContext context)
	{
		// NoOp
	}
}

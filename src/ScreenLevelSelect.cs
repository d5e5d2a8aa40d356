/*
 * Level-select map screen. On open it scrolls the map to the dot of the last played level, or to
 * the unlocked dot if no level has been played. From here it can start a level or endless mode,
 * open the shop, defense and comic screens, and let a slider set the unlocked level. ScrollTo
 * turns a pixel height into a normalized ScrollRect position and tweens there with DOTween. It
 * finishes through TweenScroll_OnComplete, which snaps to yDst, raises OnScrollEnded and resets
 * yDst to -999. A mouse press during a tween stops it at the current position.
 */
using System.Collections;
using DG.Tweening;
using WelnoRio;
using UnityEngine;
using UnityEngine.UI;

public class ScreenLevelSelect : ScreenMenuBase
{
	[SerializeField] ScrollRect ScrollRef = null;
	[SerializeField] RectTransform ContentRef = null;
	[SerializeField] Dots dots = null;

	[SerializeField] RectMask2D MaskRef = null;

	/// <summary>
	/// Screen height in pixels. ScrollTo subtracts half of it (360) from a dot's y and divides by
	/// the content height minus this value.
	/// </summary>
	private const float screenH = 720;

	private Profile profile;
	private bool isLoading = false;
	private bool isScrolling = false;
	private Tweener tweenScroll;
	/// <summary>
	/// -999 marks that no scroll target is pending; it is set back after every scroll ends.
	/// </summary>
	private float yDst = -999;

	//----------------------------------------------
	#region Events

	public event GameEvent OnScrollEnded;

	#endregion
	//----------------------------------------------
	
	//----------------------------------------------
	
	#region ScreenMenuBase

	public override void OnOpen()
	{
		base.OnOpen ();
		profile = GlobalBehaviour<ProfileLoader> .Instance.Active;

		MaskRef.enabled = true;
		
		Vector3 targetPos = LevelMgr.LevelLastPlayed > -1 ? dots.GetDotPosPx(LevelMgr.LevelLastPlayed) : dots.GetDotUnlockedPx();
		ScrollTo(targetPos.y);
	}

	public override void OnClose()
	{
		isScrolling = false;
		base.OnClose();
	}

	#endregion

	public void LoadLevel(int level)
	{
		// Once a load has begun, later taps on any level are ignored.
		if(isLoading) { return; }
		isLoading = true;

		GameplaySceneArgs args = GameplaySceneArgs.Create();
		args.Level = level;
		args.Endless = false;
		args.ProfileId = profile.ProfileId;
		PrivevioLoader.LoadScene(Scenes.Gameplay);
	}

	public void LoadEndless()
	{
		if(isLoading) { return; }
		isLoading = true;

		GameplaySceneArgs args = GameplaySceneArgs.Create();
		args.Level = 0;
		args.Endless = true;
		args.ProfileId = profile.ProfileId;
		PrivevioLoader.LoadScene(Scenes.Gameplay);
	}
	
	public void Slider_ValueChanged(float val)
	{
		// The slider value, truncated, becomes the unlocked level. Stars, glow and the three spell
		// unlocks are then worked out from it and the profile is saved.
		profile.LevelUnlocked.Value = (int)val;

		ScrollRef.gameObject.SetActive(false);

		dots.RefreshStars();
		dots.RefreshGlow();

		int unlocked = Mathf.FloorToInt(val);

		MapData mapData = GlobalBehaviour<ProfileLoader>.Instance.MapDataRef;
		
		profile.SpellsUnlocked[SpellBook.FireballId].Value = !mapData.HigherThanFireball(unlocked);
		profile.SpellsUnlocked[SpellBook.LightningId].Value = !mapData.HigherThanLightning(unlocked);
		profile.SpellsUnlocked[SpellBook.BlizzardId].Value = !mapData.HigherThanBlizzard(unlocked);
		profile.Save();

		ScrollRef.gameObject.SetActive(true);
	}

	public void OpenShop()
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.Push(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrShop);
	}

	public void OpenDefense()
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.Push(GlobalBehaviour<ScreenMgrMenu>.Instance.ScrDefense);
	}

	public void OpenComic()
	{
		PrivevioLoader.LoadScene(Scenes.Comic);
	}

	public LevelButton GetButton(int lvl)
	{
		return dots.GetDot(lvl);
	}

	#region Scroll Logic

	private void Update()
	{
		if(isScrolling && Input.GetMouseButtonDown(0))
		{
			AbortScroll();
		}
	}

	/// <summary>
	/// Scrolls to specified height
	/// </summary>
	/// <param name="yDstNew">Y dst new.</param>
	/// <param name="percent">If set to <c>true</c> is considered a percenatge value from [0, 1], otherwise the value is considered pixels from the screen</param>
	public void ScrollTo(float yDstNew, bool percent = false)
	{
		// Killing without completing skips the old tween's OnComplete, so OnScrollEnded fires only
		// for the newest target.
		if (tweenScroll != null)
		{
			tweenScroll.Kill(false);
			tweenScroll = null;
		}

		yDst = yDstNew;

		if (!percent)
		{
			// Example: content 2000 px tall and a dot at y 1000 give (1000 - 360) / (2000 - 720) =
			// 0.5. Results outside 0 to 1 are clamped.
			yDst -= 360;
			yDst /= ((ContentRef.rect.height - screenH));
			yDst = Mathf.Clamp01(yDst);
		}

		// Jumps without a tween when the loader's OpenMap flag is set or the view is already at
		// the target. The jump is applied one frame later by CompleteAfterFrame.
		if (PrivevioLoader.OpenMap || Mathf.Approximately(yDst, ScrollRef.verticalNormalizedPosition))
		{
			ScrollInstantly();
		}
		else
		{
			isScrolling = true;
			tweenScroll = ScrollRef.DOVerticalNormalizedPos(yDst, 1f);
			tweenScroll.OnComplete(TweenScroll_OnComplete);
			tweenScroll.SetEase(Ease.InOutCubic);
			tweenScroll.Play();
		}
	}

	public void ScrollInstantly()
	{
		StartCoroutine(CompleteAfterFrame());
	}

	public void AbortScroll()
	{
		// Uses the current position as the target, so finishing leaves the view where the press
		// stopped it.
		yDst = ScrollRef.verticalNormalizedPosition;

		if (tweenScroll != null)
		{
			tweenScroll.Kill(false);
			tweenScroll = null;
		}

		TweenScroll_OnComplete();
	}

	private IEnumerator CompleteAfterFrame()
	{
		yield return null;

		TweenScroll_OnComplete();
	}

	private void TweenScroll_OnComplete()
	{
		tweenScroll = null;
		isScrolling = false;
		ScrollRef.verticalNormalizedPosition = yDst;
		if(OnScrollEnded != null) { OnScrollEnded(); }
		yDst = -999;
	}
	#endregion
}

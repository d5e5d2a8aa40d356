/*
 * Reward popup. Before opening, the caller sets the level reward with SetReward and an optional
 * spell with SetMagic. OnOpen animates any gold, grants random spell charges and, after 0.75 s,
 * offers a rewarded-ad button while hiding the close button. If the ad screen reports a reward,
 * the gold animation and the spell grant run again. OnClose stops the animation, saves the profile
 * and resets all reward state.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScreenMenuReward : ScreenMenuBase
{
	[SerializeField]
	private TextMeshProUGUI labelRewardGold;

	[SerializeField]
	private GameObject chestRef;

	[SerializeField]
	private Image iconSpellRef;

	[SerializeField]
	private GameObject spellRef;

	[SerializeField]
	private GoldAnim goldAnimRef;

	[SoundGroup]
	[SerializeField]
	private string sndMagic = "[None]";

	[SerializeField]
	private Button buttonRewardAd;

	[SerializeField]
	private Image buttonClose;

	[SerializeField]
	private UiGlow buttonCloseGlow;

	/// <summary>
	/// Reset to -1 on close and passed to the ad analytics events.
	/// </summary>
	private int rewardId;

	private int gold;

	private int trophyId = -1;

	private int spellId = -1;

	private int amount = -1;

	private Tweener tweenAlpha;

	private Graphic labelGraphic;

	private Graphic LabelGraphic
	{
		get
		{
			if (labelGraphic == null)
			{
				labelGraphic = labelRewardGold;
			}
			return labelGraphic;
		}
	}

	public void SetReward(int id)
	{
		rewardId = id;
		// A negative id means there is no level reward: gold becomes 0, so CheckGold hides the
		// chest.
		if (rewardId < 0)
		{
			gold = 0;
			return;
		}
		Profile active = GlobalBehaviour<ProfileLoader>.Instance.Active;
		LevelReward reward = active.GetReward(rewardId);
		gold = reward.Gold;
		trophyId = reward.TrophyId;
		// The reward is cleared in the profile as soon as it has been read.
		active.SetReward(rewardId, null);
	}

	public void SetMagic(int id)
	{
		spellId = id;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (!ScreenMenuRewardAd.ShowX2)
		{
			buttonRewardAd.gameObject.SetActive(false);
		}
		WindowRef.OnBackClicked += Window_OnBackClicked;
		CheckGold(1.5f);
		CheckSpell();
		buttonRewardAd.onClick.AddListener(ButtonRewardAd_OnClick);
		// Passing first keeps the close button hidden even though the ad button is off, until
		// RewardAdDelay brings the ad button in.
		SetRewardAdActive(false, true);
		StartCoroutine(RewardAdDelay());
	}

	private void SetRewardAdActive(bool on, bool first = false)
	{
		DOTween.Kill(buttonRewardAd);
		buttonRewardAd.gameObject.SetActive(on);
		// The close button is shown exactly when the ad button is not.
		bool closeShown = !buttonRewardAd.gameObject.activeSelf;
		if (first)
		{
			closeShown = false;
		}
		buttonClose.enabled = closeShown;
		buttonCloseGlow.enabled = closeShown;
	}

	private void CheckGold(float delay)
	{
		if (gold > 0)
		{
			goldAnimRef.OnEarnedChanged += GoldAnim_OnEarnedChanged;
			goldAnimRef.Earned = gold;
			goldAnimRef.Delay = delay;
			goldAnimRef.AnimCoins();
			LabelGraphic.color = LabelGraphic.color.WithAlpha(1f);
			labelRewardGold.color = labelRewardGold.color.WithAlpha(1f);
			chestRef.SetActive(true);
		}
		else
		{
			chestRef.SetActive(false);
		}
	}

	private IEnumerator RewardAdDelay()
	{
		yield return new WaitForSecondsUnscaled(0.75f);
		SetRewardAdActive(true);
		MasterAudio.PlaySound(sndMagic);
	}

	private void CheckSpell()
	{
		if (spellId >= 0)
		{
			spellRef.SetActive(true);
			// Lower amounts carry larger numbers in the table. The amount is drawn only while it
			// is still -1, so the second call after a rewarded ad adds the same amount again.
			RandomTable<int> randomTable = new RandomTable<int>();
			randomTable.Add(5, 9.62f);
			randomTable.Add(6, 8.16f);
			randomTable.Add(7, 6.12f);
			randomTable.Add(8, 4.37f);
			randomTable.Add(9, 2.92f);
			randomTable.Add(10, 1.75f);
			randomTable.Add(11, 0.87f);
			randomTable.Add(12, 0.29f);
			if (amount == -1)
			{
				amount = randomTable.Get();
			}
			labelRewardGold.text = $"+{amount}";
			Profile active = GlobalBehaviour<ProfileLoader>.Instance.Active;
			int charges = active.SpellCharges[spellId].Value;
			int chargesMax = SpellBook.CalcMaxCharges(active.SpellLevels[spellId].Value);
			// Charges are capped at the maximum for the spell's level; for example, 4 charges plus
			// an amount of 8 with a maximum of 10 stores 10.
			charges += amount;
			if (charges > chargesMax)
			{
				charges = chargesMax;
			}
			active.SpellCharges[spellId].Value = charges;
			active.Save();
			LabelGraphic.color = LabelGraphic.color.WithAlpha(1f);
			labelRewardGold.color = labelRewardGold.color.WithAlpha(1f);
			StartCoroutine(DisableLabelDelayed(3f));
			iconSpellRef.sprite = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[spellId].Icon;
		}
		else
		{
			spellRef.SetActive(false);
		}
	}

	private void ButtonRewardAd_OnClick()
	{
		if (gold > 0)
		{
			goldAnimRef.OnEarnedChanged -= GoldAnim_OnEarnedChanged;
			goldAnimRef.StopAnim();
		}
		GlobalBehaviour<ProfileLoader>.Instance.Active.Save();
		ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
		// Subscribed just before pushing the ad screen. The handler unsubscribes itself once that
		// screen closes, and OnClose removes it as well.
		mgr.OnScreenClosed += ScrMgr_OnScreenClosed;
		mgr.Push(mgr.ScrRewardAd);
		SetRewardAdActive(false);
	}

	/// <summary>
	/// Other screens closing are ignored. GetReward is read from the ad screen after it has been
	/// popped.
	/// </summary>
	private void ScrMgr_OnScreenClosed(ScreenBase scr)
	{
		if (scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrRewardAd)
		{
			if (GlobalBehaviour<ScreenMgrMenu>.Instance.ScrRewardAd.GetReward)
			{
				CheckGold(0.5f);
				CheckSpell();
				PrivevioAnalytics.SendAdCompleted(rewardId);
			}
			else
			{
				PrivevioAnalytics.SendAdAborted(rewardId);
			}
			GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScrMgr_OnScreenClosed;
		}
	}

	public override void OnClose()
	{
		WindowRef.OnBackClicked -= Window_OnBackClicked;
		if (gold > 0)
		{
			goldAnimRef.OnEarnedChanged -= GoldAnim_OnEarnedChanged;
			goldAnimRef.StopAnim();
		}
		GlobalBehaviour<ProfileLoader>.Instance.Active.Save();
		gold = 0;
		trophyId = -1;
		spellId = -1;
		amount = -1;
		rewardId = -1;
		if (tweenAlpha != null)
		{
			tweenAlpha.Kill(true);
			tweenAlpha = null;
		}
		buttonRewardAd.onClick.RemoveListener(ButtonRewardAd_OnClick);
		GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenClosed -= ScrMgr_OnScreenClosed;
		base.OnClose();
	}

	private void GoldAnim_OnEarnedChanged(int gp)
	{
		// Thousands-grouped text, so 12345 shows as 12,345 under a comma-grouping culture.
		labelRewardGold.text = $"{gp:#,0}";
		if (gp <= 0)
		{
			StartCoroutine(DisableLabelDelayed(0.1f));
		}
	}

	private void Window_OnBackClicked()
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	/// <summary>
	/// Ends any fade already running, waits in unscaled time, then fades the label out over 0.5 s.
	/// </summary>
	private IEnumerator DisableLabelDelayed(float delay)
	{
		if (tweenAlpha != null)
		{
			tweenAlpha.Kill(true);
			tweenAlpha = null;
		}
		yield return new WaitForSecondsUnscaled(delay);
		tweenAlpha = labelRewardGold.DOFade(0f, 0.5f).OnComplete(TweenAlpha_OnComplete).Play();
	}

	private void TweenAlpha_OnComplete()
	{
		tweenAlpha = null;
	}

	/// <summary>
	/// While a fade runs, the label's colour alpha follows the alpha of LabelGraphic.
	/// </summary>
	private void Update()
	{
		if (tweenAlpha != null)
		{
			labelRewardGold.color = labelRewardGold.color.WithAlpha(LabelGraphic.color.a);
		}
	}
}

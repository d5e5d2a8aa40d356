/*
 * Confirmation screen for buying one skill level. The caller fills Name and SkillId before pushing
 * it; OnOpen shows them with the price and hooks the upgrade and back buttons. OnClose unhooks
 * them and resets SkillId to COUNT. A purchase checks gold and the level cap, then raises the
 * level, takes the gold and saves the profile.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ScreenMenuConfirmSkill : ScreenMenuBase
{
	[FormerlySerializedAs("ButtonUpgradeSpell")]
	[SerializeField]
	private UiButtonUpgradeSkill ButtonUpgradeSkill;

	[SerializeField]
	private TMPro.TextMeshProUGUI LabelName;

	[SerializeField]
	private TMPro.TextMeshProUGUI LabelPrice;

	private Profile profile;

	public string Name = ":(";

	public SkillsData.ESkill SkillId = SkillsData.ESkill.COUNT;

	/// <summary>
	/// The level is looked up for the screen's current SkillId and then priced for skill. It needs
	/// profile, so it only works between OnOpen and OnClose.
	/// </summary>
	public int GetSkillCost(SkillsData.ESkill skill)
	{
		int level = UiButtonUpgradeSkill.GetSkillLevel(profile, SkillId).Value;
		return GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef.GetCost(skill, level);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		ButtonUpgradeSkill.SkillIdEx = SkillId;
		ButtonUpgradeSkill.OnUpgradeClicked += Buttons_OnUpgradeClicked;
		LabelName.text = Name;
		LabelPrice.text = GetSkillCost(SkillId).ToString();
		WindowRef.OnBackClicked += Buttons_OnBackClicked;
	}

	public override void OnClose()
	{
		WindowRef.OnBackClicked -= Buttons_OnBackClicked;
		ButtonUpgradeSkill.OnUpgradeClicked -= Buttons_OnUpgradeClicked;
		profile = null;
		SkillId = SkillsData.ESkill.COUNT;
		base.OnClose();
	}

	private void Buttons_OnBackClicked()
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	private void Buttons_OnUpgradeClicked()
	{
		int skillCost = GetSkillCost(SkillId);
		if (profile.Gold.Value < skillCost)
		{
			Shop.NotEnoughGold();
			return;
		}
		ObservableI32 skillLevel = UiButtonUpgradeSkill.GetSkillLevel(profile, SkillId);
		// This uses the same cap as the other confirm screens: a level already at LvlMax - 1
		// closes the screen without charging.
		if (skillLevel.Value + 1 >= SpellBook.LvlMax)
		{
			GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
			return;
		}
		skillLevel.Value++;
		profile.Gold.Value -= skillCost;
		profile.Save();
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}
}

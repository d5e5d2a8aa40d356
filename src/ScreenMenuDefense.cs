/*
 * Menu with two skill upgrade buttons, shield and obstacles. A click on either copies that
 * button's Name and SkillIdEx into the shared confirm-skill screen and pushes it, while the back
 * button pops this screen. Handlers are attached in OnOpen and detached in OnClose.
 */
using UnityEngine;

public class ScreenMenuDefense : ScreenMenuBase
{
	[SerializeField]
	private UiButtonUpgradeSkill ButtonUpgradeShield;

	[SerializeField]
	private UiButtonUpgradeSkill ButtonUpgradeObstacles;

	public override void OnOpen()
	{
		base.OnOpen();
		WindowRef.OnBackClicked += WindowRef_OnBackClicked;
		ButtonUpgradeShield.OnUpgradeClicked += UpgradeShield_OnClicked;
		ButtonUpgradeObstacles.OnUpgradeClicked += UpgradeObstacle_OnClicked;
		ButtonUpgradeShield.SkillIdEx = ButtonUpgradeShield.SkillIdEx;
		ButtonUpgradeObstacles.SkillIdEx = ButtonUpgradeObstacles.SkillIdEx;
	}

	public override void OnClose()
	{
		WindowRef.OnBackClicked -= WindowRef_OnBackClicked;
		ButtonUpgradeShield.OnUpgradeClicked -= UpgradeShield_OnClicked;
		ButtonUpgradeObstacles.OnUpgradeClicked -= UpgradeObstacle_OnClicked;
		base.OnClose();
	}

	private void WindowRef_OnBackClicked()
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	private void UpgradeShield_OnClicked()
	{
		UpgradeSkill_OnClicked(ButtonUpgradeShield);
	}

	private void UpgradeObstacle_OnClicked()
	{
		UpgradeSkill_OnClicked(ButtonUpgradeObstacles);
	}

	/// <summary>
	/// The fields are set before Push because the confirm screen reads Name and SkillId in its
	/// OnOpen and resets SkillId when it closes.
	/// </summary>
	private static void UpgradeSkill_OnClicked(UiButtonUpgradeSkill sender)
	{
		ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
		mgr.ScrConfirmSkill.Name = sender.Name;
		mgr.ScrConfirmSkill.SkillId = sender.SkillIdEx;
		mgr.Push(mgr.ScrConfirmSkill);
	}
}

/*
 * Confirmation screen for upgrading a spell's basic attack. The caller sets SpellId; OnOpen then
 * shows the attack name and price and hooks the upgrade and back buttons. OnClose unhooks them and
 * resets SpellId to -1. A purchase checks gold, unlock state and the level cap, in that order,
 * then raises the level, takes the gold, records the purchase and saves the profile.
 */
using TMPro;
using UnityEngine;

public class ScreenMenuConfirmAttack : ScreenMenuBase
{
	[SerializeField]
	private UiButtonUpgradeAttack ButtonUpgradeSpell;

	[SerializeField]
	private TextMeshProUGUI LabelName;

	[SerializeField]
	private TextMeshProUGUI LabelPrice;

	private Profile profile;

	public int SpellId = -1;

	/// <summary>
	/// The price is the skill-data cost of the spell's attack-damage id at its current basic attack
	/// level. It reads profile, so it only works between OnOpen and OnClose.
	/// </summary>
	public int GetAttackCost(int spellId)
	{
		int level = profile.BasicAttackLevels[spellId].Value;
		return GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef.GetCost(SkillsData.GetAttackDamageId(spellId), level);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		SpellStats spellStats = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[SpellId];
		ButtonUpgradeSpell.SpellId = SpellId;
		ButtonUpgradeSpell.OnUpgradeClicked += Buttons_OnNextClicked;
		LabelName.text = spellStats.AttackName;
		LabelPrice.text = GetAttackCost(SpellId).ToString();
		WindowRef.OnBackClicked += Buttons_OnBackClicked;
	}

	public override void OnClose()
	{
		WindowRef.OnBackClicked -= Buttons_OnBackClicked;
		ButtonUpgradeSpell.OnUpgradeClicked -= Buttons_OnNextClicked;
		profile = null;
		SpellId = -1;
		base.OnClose();
	}

	private void Buttons_OnBackClicked()
	{
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}

	private void Buttons_OnNextClicked()
	{
		int attackCost = GetAttackCost(SpellId);
		if (profile.Gold.Value < attackCost)
		{
			Shop.NotEnoughGold();
			return;
		}
		if (!profile.SpellsUnlocked[SpellId].Value)
		{
			GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
			return;
		}
		// Levels stop one below LvlMax. From LvlMax - 2 the upgrade goes through to LvlMax - 1;
		// from LvlMax - 1 the screen just closes without charging.
		if (profile.BasicAttackLevels[SpellId].Value + 1 >= SpellBook.LvlMax)
		{
			GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
			return;
		}
		profile.BasicAttackLevels[SpellId].Value++;
		profile.Gold.Value -= attackCost;
		PlayerStats.SpellBought(SpellId);
		profile.Save();
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}
}

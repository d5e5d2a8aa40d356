/*
 * Confirmation screen for upgrading a spell. With SpellId set by the caller, OnOpen shows the
 * spell's visible name and its price and hooks the upgrade and back buttons; OnClose unhooks them
 * and resets SpellId to -1. A purchase checks gold, unlock state and the level cap, then adds
 * bonus charges, raises the level, takes the gold, records the purchase and saves.
 */
using TMPro;
using UnityEngine;

public class ScreenMenuConfirmSpell : ScreenMenuBase
{
	/// <summary>
	/// Signed two-section format: 3 is shown as +3 and -2 as -2.
	/// </summary>
	private const string format = "Damage: {0:+#;-#}\nProjectiles: {1:+#;-#}";

	[SerializeField]
	private UiButtonUpgradeSpell ButtonUpgradeSpell;

	[SerializeField]
	private TextMeshProUGUI LabelName;

	[SerializeField]
	private TextMeshProUGUI LabelPrice;

	private Profile profile;

	public int SpellId = -1;

	/// <summary>
	/// The price is the skill-data cost of the spell's damage id at its current spell level.
	/// </summary>
	private int GetSpellCost(int spellId)
	{
		int level = profile.SpellLevels[spellId].Value;
		return GlobalBehaviour<ProfileLoader>.Instance.SkillDataRef.GetCost(SkillsData.GetSpellDamageId(spellId), level);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
		SpellStats spellStats = GlobalBehaviour<SpellLoader>.Instance.SpellBookRef.Spells[SpellId];
		ButtonUpgradeSpell.SpellId = SpellId;
		ButtonUpgradeSpell.OnUpgradeClicked += Buttons_OnNextClicked;
		LabelName.text = spellStats.NameVisible;
		LabelPrice.text = GetSpellCost(SpellId).ToString();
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
		int spellCost = GetSpellCost(SpellId);
		if (profile.Gold.Value < spellCost)
		{
			Shop.NotEnoughGold();
			return;
		}
		if (!profile.SpellsUnlocked[SpellId].Value)
		{
			GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
			return;
		}
		if (profile.SpellLevels[SpellId].Value + 1 >= SpellBook.LvlMax)
		{
			GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
			return;
		}
		// Charges are granted before the level rises, so each successful upgrade adds
		// BonusChargesPerLevel exactly once.
		profile.SpellCharges[SpellId].Value += SpellBook.BonusChargesPerLevel;
		profile.SpellLevels[SpellId].Value++;
		profile.Gold.Value -= spellCost;
		PlayerStats.SpellBought(SpellId);
		profile.Save();
		GlobalBehaviour<ScreenMgrMenu>.Instance.Pop();
	}
}

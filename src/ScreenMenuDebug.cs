/*
 * Debug screen. A slider starts at the active profile's unlocked level and reports changes to the
 * level-select screen. Button arrays copy the active profile into numbered save slots, load a slot
 * back into it, or wipe stored profile data. Listeners are added on every open and removed on
 * close, after which the active profile is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenMenuDebug : ScreenMenuBase
{
	[SerializeField]
	private ScreenLevelSelect ScrLevelSelect;

	[SerializeField]
	private DebugInt DebugSliderRef;

	[SerializeField]
	private Button[] DebugButtonSave;

	[SerializeField]
	private Button[] DebugButtonLoad;

	[SerializeField]
	private Button[] DebugButtonReset;

	private void Awake()
	{
	}

	public override void OnOpen()
	{
		Profile active = GlobalBehaviour<ProfileLoader>.Instance.Active;
		DebugSliderRef.Value = active.LevelUnlocked.Value;
		DebugSliderRef.SliderRef.onValueChanged.AddListener(ScrLevelSelect.Slider_ValueChanged);
		// Save and load buttons share an index, so DebugButtonSave needs at least as many entries
		// as DebugButtonLoad. Slot ids start at 1, so button 0 maps to profile 1.
		for (int i = 0; i < DebugButtonLoad.Length; i++)
		{
			// Copied on each pass so that each delegate keeps its own slot number rather than the
			// shared loop variable.
			int iTmp = i + 1;
			DebugButtonLoad[i].onClick.AddListener(delegate
			{
				ButtonLoad_OnClicked(iTmp);
			});
			DebugButtonSave[i].onClick.AddListener(delegate
			{
				ButtonSave_OnClicked(iTmp);
			});
		}
		for (int j = 0; j < DebugButtonReset.Length; j++)
		{
			// Reset ids start at 0, unlike the save and load slots.
			int jTmp = j;
			DebugButtonReset[j].onClick.AddListener(delegate
			{
				ButtonReset_OnClicked(jTmp);
			});
		}
		base.OnOpen();
	}

	public override void OnClose()
	{
		base.OnClose();
		DebugSliderRef.SliderRef.onValueChanged.RemoveListener(ScrLevelSelect.Slider_ValueChanged);
		for (int i = 0; i < DebugButtonLoad.Length; i++)
		{
			DebugButtonLoad[i].onClick.RemoveAllListeners();
			DebugButtonSave[i].onClick.RemoveAllListeners();
		}
		for (int j = 0; j < DebugButtonReset.Length; j++)
		{
			DebugButtonReset[j].onClick.RemoveAllListeners();
		}
		GlobalBehaviour<ProfileLoader>.Instance.Active.Save();
	}

	public void ResetProfiles()
	{
		PrivevioLoader.OpenMap = false;
		Profile.DeleteAll();
		GlobalSettings.DeleteAll();
		Scenes.Reload();
	}

	private void ButtonReset_OnClicked(int profileId)
	{
		// Removes every stored key that matches the profile prefix; for example, id 2 gives the
		// pattern Profile2*. Only id 0 reloads the scene.
		RSManager.RemoveAllWithoutChecking(string.Format("Profile{0}*", profileId));
		if (profileId == 0)
		{
			Scenes.Reload();
		}
	}

	private void ButtonSave_OnClicked(int profileId)
	{
		Profile active = GlobalBehaviour<ProfileLoader>.Instance.Active;
		Profile profile = new Profile(profileId);
		profile.CopyFrom(active);
		profile.Save();
	}

	private void ButtonLoad_OnClicked(int profileId)
	{
		Profile active = GlobalBehaviour<ProfileLoader>.Instance.Active;
		Profile profile = new Profile(profileId);
		profile.Load();
		active.CopyFrom(profile);
		active.Save();
		Scenes.Reload();
	}
}

/*
 * Leads from a finished level to the next step: SetWon fills in and banks the result, then the
 * buttons leave for the menu's map or reload Gameplay with the level chosen, keeping the endless
 * flag and profile.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-level screen, for a win and for a loss. SetWon stops the field, shows the outcome and
/// the gold earned, and banks that gold into the profile.
/// </summary>
public class ScreenCompleted : ScreenMenuBase
{
    [SerializeField]
    private Text TitleRef;
    [SerializeField]
    private Text GoldRef;
    [SerializeField]
    private Button NextRef;

    public void SetWon(bool won)
    {
        GlobalBehaviour<UnitMgr>.Instance.StopAll();
        int gold = GlobalBehaviour<PlayerScore>.Instance.GoldEarned;
        TitleRef.text = won ? "Level completed" : "Level lost";
        GoldRef.text = "+" + gold;
        // Next needs a win, no endless mode and a next level: with LevelMax 20, Level 18 shows it
        // (18+1 < 20), Level 19 hides it.
        NextRef.gameObject.SetActive(won && !GlobalBehaviour<PlayerState>.Instance.Endless && GlobalBehaviour<LevelMgr>.Instance.Level + 1 < LevelMgr.LevelMax);
        Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        // Saved at once, so the gold stays even if the scene changes before another save.
        profile.Gold.Value += gold;
        profile.Save();
    }

    public void BackClicked()
    {
        // Makes the menu open straight on the map, with the title below it.
        PrivevioLoader.OpenMap = true;
        PrivevioLoader.LoadScene(Scenes.Menu);
    }

    public void RestartClicked()
    {
        LoadLevel(GlobalBehaviour<LevelMgr>.Instance.Level);
    }

    public void NextClicked()
    {
        LoadLevel(GlobalBehaviour<LevelMgr>.Instance.Level + 1);
    }

    private void LoadLevel(int level)
    {
        GameplaySceneArgs args = GameplaySceneArgs.Create();
        args.Level = level;
        args.Endless = GlobalBehaviour<PlayerState>.Instance.Endless;
        args.ProfileId = GlobalBehaviour<ProfileLoader>.Instance.Active.ProfileId;
        PrivevioLoader.LoadScene(Scenes.Gameplay);
    }
}

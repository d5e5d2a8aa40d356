using UnityEngine.UI;

/// <summary>
/// The Menu scene's screen stack and its screens.
/// </summary>
public class ScreenMgrMenu : ScreenMgrBase<ScreenMgrMenu, ScreenMenuBase>
{
    public ScreenMenuBase ScrTitle;
    public ScreenLevelSelect ScrLevelSelect;
    public Shop ScrShop;
    public ScreenMenuDefense ScrDefense;
    public ScreenMenuTutorial ScrTutorial;
    public ScreenMenuReward ScrReward;
    public ScreenMenuRewardAd ScrRewardAd;
    public ScreenMenuConfirmSkill ScrConfirmSkill;
    public ScreenMenuConfirmAttack ScrConfirmAttack;
    public ScreenMenuConfirmSpell ScrConfirmSpell;
    public ScreenMenuSettings ScrSettings;
    public ScreenMenuAreYouSure ScrAreYouSure;
    public ScreenMenuDebug ScrDebug;

    public MenuOverlays OverlaysRef;

    public Button ShopOverlay => OverlaysRef.Shop;

    public Button DefenseOverlay => OverlaysRef.Defense;
}

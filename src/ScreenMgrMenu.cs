using UnityEngine.UI;

/// <summary>
/// The Menu scene's screen stack and its screens. It opens the title at start, or the map over a
/// closed title when the loader asks for the map.
/// </summary>
public class ScreenMgrMenu : ScreenMgrBase<ScreenMgrMenu, ScreenMenuBase>
{
    public ScreenMenuTitle ScrTitle;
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

    private void Awake()
    {
        InitInstance();
    }

    private void Start()
    {
        if (PrivevioLoader.OpenMap)
        {
            // The map's back leads to the title, which stays closed until then. Put below the map
            // after the push: closing it would slide its window before its Awake takes the rest.
            Push(ScrLevelSelect);
            opened.Insert(0, ScrTitle);
        }
        else
        {
            Push(ScrTitle);
        }
    }

    public override void Push(ScreenMenuBase scr)
    {
        base.Push(scr);
        OverlaysRef.UpdateOverlays();
    }

    public override void Pop()
    {
        base.Pop();
        OverlaysRef.UpdateOverlays();
    }
}

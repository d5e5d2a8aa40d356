/*
 * Adds the reward and rewarded-ad popups to MenuScene's screen manager, puts a chest image on
 * every level dot, and places one gold-mine button per MapData.MineLevels entry on the map, all
 * listed in a CollectGoldMgr. It relies on MenuScene.Build having made Mgr, ScrLevelSelect and
 * MapContent, and on MenuShop.Tmp for its text.
 */
using UnityEngine;
using UnityEngine.UI;
using WelnoRio;

/// <summary>
/// The Menu scene's rewards part: the reward screen, the rewarded ad, the chests on the map's dots
/// and the gold mines beside the levels that open them.
/// </summary>
public static class MenuRewards
{
    public static void Build()
    {
        ScreenMgrMenu mgr = MenuScene.Mgr;
        ScreenMenuReward reward = MenuScene.Screen<ScreenMenuReward>("Reward", true);
        reward.ShowCoins = true;
        RectTransform body = MenuScene.Window(reward, "Close", null, null);
        // Window builds Content/Buttons under the window and names the back button after its
        // string, so this path finds the Close button.
        Transform close = body.Find("Content/Buttons/Close");
        Image glow = MenuScene.Img(MenuScene.Ui("Glow", close), "glow");
        glow.enabled = false;
        RectTransform spell = MenuScene.Ui("Spell", body, 550, 300, 120, 120);
        Button ad = MenuScene.Btn("RewardAd", body, 700, 50);
        // The Close button's Image goes to buttonClose, and the UiGlow on it gets the hidden glow
        // child.
        mgr.ScrReward = reward.Set("labelRewardGold", MenuShop.Tmp("RewardGold", body, 400, 180))
            .Set("chestRef", MenuScene.Img(MenuScene.Ui("Chest", body, 300, 300, 200, 150), "chest").gameObject)
            .Set("iconSpellRef", MenuScene.Img(spell, "icon")).Set("spellRef", spell.gameObject)
            .Set("goldAnimRef", reward.gameObject.AddComponent<GoldAnim>())
            .Set("buttonRewardAd", ad).Set("buttonClose", close.GetComponent<Image>())
            .Set("buttonCloseGlow", close.gameObject.AddComponent<UiGlow>().Set("glowRef", glow));

        ScreenMenuRewardAd rewardAd = MenuScene.Screen<ScreenMenuRewardAd>("Ad", true);
        mgr.ScrRewardAd = rewardAd.Set("GroupRef", rewardAd.gameObject.AddComponent<CanvasGroup>())
            .Set("LabelError", MenuShop.Tmp("Error", rewardAd.transform, 640, 360));

        // Each of the LevelMax dots gets a 60 x 60 chest, centred at 50, 50 from the dot's
        // bottom-left corner.
        for (int i = 0; i < LevelMgr.LevelMax; i++)
        {
            LevelButton dot = mgr.ScrLevelSelect.GetButton(i);
            dot.Set("rewardRef", MenuScene.Img(MenuScene.Ui("Reward", dot.transform, 50, 50, 60, 60), "chest").gameObject);
        }

        int[] levels = Resources.Load<MapData>("MapData").MineLevels;
        UiButtonCollectGold[] mines = new UiButtonCollectGold[levels.Length];
        for (int i = 0; i < mines.Length; i++)
        {
            // Beside the dot of the level that opens it (dots zigzag up 120 px a level).
            Button button = MenuScene.Btn("Mine" + (i + 1), MenuScene.MapContent, levels[i] % 2 == 0 ? 340 : 940, 200 + levels[i] * 120);
            // mineId is the mine's index in MineLevels, not the level number.
            mines[i] = button.gameObject.AddComponent<UiButtonCollectGold>()
                .Set("mineId", i).Set("buttonRef", button).Set("labelGold", MenuShop.Tmp("Gold", button.transform, 50, 20));
        }
        new GameObject("Mines").AddComponent<CollectGoldMgr>().Set("buttons", mines);
    }
}

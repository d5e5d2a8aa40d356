using TMPro;
using UnityEngine;
using WelnoRio;

/// <summary>
/// The Menu scene's tutorials: what starts the map's steps, the tutorial screen with the context's
/// parts (labels, the bobbing arrow and the spots it points from at the shop and defense buttons),
/// and the slide-in of those buttons.
/// </summary>
public static class MenuTutorial
{
    public static void Build()
    {
        ScreenMgrMenu mgr = MenuScene.Mgr;
        mgr.gameObject.AddComponent<MenuTutorialMgr>();
        // The buttons slide in from the screen's right edge whenever they show.
        mgr.ShopOverlay.gameObject.AddComponent<TweenPosition>().Set("offset", new Vector3(200f, 0f, 0f));
        mgr.DefenseOverlay.gameObject.AddComponent<TweenPosition>().Set("offset", new Vector3(200f, 0f, 0f));

        ScreenMenuTutorial scr = MenuScene.Screen<ScreenMenuTutorial>("Tutorial", true);
        RectTransform rect = (RectTransform)scr.transform;
        // Over the map, under the screens that open from it.
        rect.SetSiblingIndex(mgr.ScrLevelSelect.transform.GetSiblingIndex() + 1);
        MenuScene.Img(rect, "tut_dim");
        TutorialContext c = scr.gameObject.AddComponent<TutorialContext>();
        c.RootRef = MenuScene.Ui("Root", rect);
        c.LabelRef = Label("Label", rect, 0.8f);
        c.LabelBottomRef = Label("LabelBottom", rect, 0.1f);
        RectTransform arrow = MenuScene.Ui("Arrow", c.RootRef, 0, 0);
        MenuScene.Img(arrow, "tut_arrow");
        c.ArrowRef = arrow.gameObject.AddComponent<TweenPositionCurve>();
        c.ArrowShopRef = MenuScene.Ui("ArrowShop", c.RootRef, 1060, 300, 0, 0);
        c.ArrowDefenseRef = MenuScene.Ui("ArrowDefense", c.RootRef, 1060, 450, 0, 0);
        mgr.ScrTutorial = scr.Set("GroupRef", scr.gameObject.AddComponent<CanvasGroup>()).Set("ContextRef", c);
    }

    // Across the screen at that height; the shop and defense steps narrow it.
    static TextMeshProUGUI Label(string name, Transform parent, float y)
    {
        RectTransform rect = MenuScene.Ui(name, parent);
        rect.anchorMin = new Vector2(0f, y);
        rect.anchorMax = new Vector2(1f, y + 0.1f);
        return rect.gameObject.AddComponent<TextMeshProUGUI>();
    }
}

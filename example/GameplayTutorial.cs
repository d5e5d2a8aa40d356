/*
 * Adds TutorialMgr to Globals and builds the tutorial screen: a ScreenTutorial with a CanvasGroup
 * and a TutorialContext whose references point at the parts made here. The parts start inactive
 * unless a line here turns them on. The Root copies the HUD's Spells bar position and size, so
 * GameplaySpells.Build must have made that bar first.
 */
using PigeonCoopToolkit.Effects.Trails;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Gameplay scene's tutorials: TutorialMgr, and the tutorial screen with the context's parts
/// (labels, the sprite copy, hands, direction arrow, drop target, spell glow). Hints take no touches.
/// </summary>
public static class GameplayTutorial
{
    public static void Build()
    {
        GameplayScene.Globals.AddComponent<TutorialMgr>();

        ScreenTutorial scr = GameplayScene.Screen<ScreenTutorial>("Tutorial");
        RectTransform rect = (RectTransform)scr.transform;
        TutorialContext c = rect.gameObject.AddComponent<TutorialContext>();
        scr.Set("GroupRef", rect.gameObject.AddComponent<CanvasGroup>()).Set("ContextRef", c);
        // The screen manager shows the tutorial through ScrTutorial.
        GameplayScene.Mgr.ScrTutorial = scr;

        // Over the HUD's spell bar, so that a slot a step lifts above the overlay keeps its place.
        RectTransform bar = (RectTransform)GameplayScene.Hud.Find("Spells");
        // The tutorial screen and the HUD are both stretched over the screen manager's object, so
        // the bar's anchored position and size land on the same spot here.
        c.RootRef = MenuScene.Ui("Root", rect, bar.anchoredPosition.x, bar.anchoredPosition.y, bar.sizeDelta.x, bar.sizeDelta.y);
        // At 180, 50, the middle of a 360 x 100 bar; the next line sizes it to the whole bar.
        c.SpellGlowRef = Img("SpellGlow", c.RootRef, 180, 50, "tut_glow");
        c.SpellGlowRef.rectTransform.sizeDelta = bar.sizeDelta;
        c.SpellIconRef = Img("SpellIcon", c.SpellGlowRef.transform, 180, 50, null);
        // Active, but inside the inactive glow, so it shows only once the glow does.
        c.SpellIconRef.gameObject.SetActive(true);
        c.FakeSpriteRef = Swipe("FakeSprite", rect);
        c.FakeSpriteRef2 = Swipe("FakeSprite2", rect);
        // Placed at 0, 0 for now; the target and arrow still need positions.
        c.TargetRef = Img("Target", rect, 0, 0, "tut_target").rectTransform;
        c.ArrowDirRef = Img("ArrowDir", rect, 0, 0, "tut_arrow").gameObject.AddComponent<ArrowDirMgr>();
        c.ArrowDirRef.rectSelf = (RectTransform)c.ArrowDirRef.transform;
        c.Hand1Ref = Hand("Hand1", rect);
        c.Hand2Ref = Hand("Hand2", rect);
        c.Hand1OppositeRef = Hand("Hand1Opposite", rect);
        // A mirrored copy of the first hand, flipped on x.
        c.Hand1OppositeRef.transform.localScale = new Vector3(-1f, 1f, 1f);
        // The two labels are centred at y 560 and y 480.
        c.LabelRef = Label("Label", rect, 560);
        c.LabelBottomRef = Label("LabelBottom", rect, 480);
        c.LabelBottomRef.gameObject.SetActive(false);
        c.ContinueRef = MenuScene.Btn("Continue", rect, 1140, 80);
        c.ContinueRef.gameObject.SetActive(false);
    }

    // Inactive until a step shows it.
    static Image Img(string name, Transform parent, float x, float y, string sprite)
    {
        RectTransform rect = MenuScene.Ui(name, parent, x, y);
        // With a null sprite the object gets a bare Image rather than a loaded one.
        Image img = sprite != null ? MenuScene.Img(rect, sprite) : rect.gameObject.AddComponent<Image>();
        img.raycastTarget = false;
        img.gameObject.SetActive(false);
        return img;
    }

    static TutorialSwipeRect Swipe(string name, Transform parent)
    {
        Image img = Img(name, parent, 0, 0, null);
        // A swipe rect built on a hidden image, holding both its RectTransform and the image.
        return img.gameObject.AddComponent<TutorialSwipeRect>().Set("Rect", img.rectTransform).Set("ImageRef", img);
    }

    static Hand Hand(string name, Transform parent)
    {
        // A zero-size pivot object, hidden; the hand image is its child.
        RectTransform pivot = MenuScene.Ui(name, parent, 0, 0, 0, 0);
        pivot.gameObject.SetActive(false);
        Image movable = Img("Movable", pivot, 0, 0, "hand");
        // Img deactivates the hand image, so it is turned back on here; showing the pivot then
        // shows the hand.
        movable.gameObject.SetActive(true);
        Hand hand = pivot.gameObject.AddComponent<Hand>();
        hand.Pivot = pivot;
        hand.Movable = movable.transform;
        hand.Trail = movable.gameObject.AddComponent<Trail>();
        return hand;
    }

    static TextMeshProUGUI Label(string name, Transform parent, float y)
    {
        // 900 x 80, centred at x 640; raycastTarget off lets touches pass through.
        TextMeshProUGUI label = MenuScene.Ui(name, parent, 640, y, 900, 80).gameObject.AddComponent<TextMeshProUGUI>();
        label.raycastTarget = false;
        return label;
    }
}

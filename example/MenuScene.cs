/*
 * Creates the Menu scene's objects in code and holds the UI helpers the scene parts and
 * GameplayScene call. Build makes camera, services and loader objects, the canvas with a hidden
 * sky and a Screens object carrying ScreenMgrMenu, then the title, map, settings, exit-confirm and
 * debug screens and the overlay bar, and finally lets MenuShop, MenuRewards and MenuTutorial add
 * theirs. All helpers go through Ui: the two-argument form stretches an object over its parent,
 * the positioned form pins it to the parent's bottom-left corner, and Img, Label, Btn, Screen and
 * Window build on those. Later parts read Canvas, Screens, Mgr, Gold and MapContent, so those are
 * set before the plug-in calls.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WelnoRio;

/// <summary>
/// Builds the Menu scene as the scene file would hold it. Other parts plug in through the static
/// fields and the UI helpers below.
/// </summary>
public static class MenuScene
{
    public static RectTransform Canvas;
    /// <summary>
    /// Parent of every screen Screen&lt;T&gt; makes.
    /// </summary>
    public static RectTransform Screens;
    /// <summary>
    /// Stores the screens Build makes, and the overlay bar and other parts read it.
    /// </summary>
    public static ScreenMgrMenu Mgr;
    // The overlay's gold counter (MenuOverlays shows it where a screen has ShowCoins).
    public static GameObject Gold;
    // The map's scrolled content, 1280 x 2720 px, dots in the middle.
    public static RectTransform MapContent;

    public static void Build()
    {
        // Reuses the Gameplay scene's camera helper.
        GameplayScene.MainCamera();
        new GameObject("Services").AddComponent<PrivevioServices>();
        GameObject loaders = new GameObject("Loaders");
        loaders.AddComponent<ProfileLoader>();
        loaders.AddComponent<SettingsLoader>();

        Canvas = Ui("Canvas", null);
        Canvas.gameObject.AddComponent<Canvas>();
        // Stretched over the canvas and made before Screens, so it draws behind every screen; the
        // map's SyncEnabled gets it.
        RectTransform sky = Ui("Sky", Canvas);
        Img(sky, "sky");
        sky.gameObject.SetActive(false);
        Screens = Ui("Screens", Canvas);
        Mgr = Screens.gameObject.AddComponent<ScreenMgrMenu>();

        ScreenMenuTitle title = Screen<ScreenMenuTitle>("Title", false);
        Img(Ui("Logo", Window(title, "Exit", "Next", null), 400, 300, 400, 150), "logo");
        Mgr.ScrTitle = title;
        // The map comes before the debug screen and the overlays, since both read
        // Mgr.ScrLevelSelect.
        Mgr.ScrLevelSelect = BuildMap(sky);
        Mgr.ScrSettings = BuildSettings();
        ScreenMenuAreYouSure sure = Screen<ScreenMenuAreYouSure>("AreYouSure", false);
        Label("Question", Window(sure, null, "Ok", "Cancel"), "Exit the game?");
        Mgr.ScrAreYouSure = sure;
        Mgr.ScrDebug = BuildDebug();
        BuildOverlays();
        // Other parts of the scene plug in below.
        MenuShop.Build();
        MenuRewards.Build();
        MenuTutorial.Build();
    }

    /// <summary>
    /// A UI object stretched over its parent.
    /// </summary>
    public static RectTransform Ui(string name, Transform parent)
    {
        // Adding a RectTransform replaces the object's Transform; anchors 0 to 1 with a zero
        // sizeDelta make it cover its parent exactly.
        RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
        rect.SetParent(parent, false);
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
        return rect;
    }

    /// <summary>
    /// A UI object of that size centred x, y pixels from its parent's bottom left corner.
    /// </summary>
    public static RectTransform Ui(string name, Transform parent, float x, float y, float w = 100, float h = 100)
    {
        RectTransform rect = Ui(name, parent);
        // With both anchors at the parent's bottom-left, anchoredPosition measures from that
        // corner to the object's centre pivot: Ui(n, p, 640, 360, 800, 500) covers x 240 to 1040
        // and y 110 to 610.
        rect.anchorMin = rect.anchorMax = Vector2.zero;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(w, h);
        return rect;
    }

    public static Image Img(RectTransform rect, string sprite)
    {
        Image img = rect.gameObject.AddComponent<Image>();
        // Resources.Load gives null when no sprite of that name exists.
        img.sprite = Resources.Load<Sprite>(sprite);
        return img;
    }

    public static Text Label(string name, Transform parent, string text)
    {
        // The label's object is stretched over its parent.
        Text label = Ui(name, parent).gameObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick = null)
    {
        RectTransform rect = Ui(name, parent, x, y);
        // Every button gets the "button" sprite and, unless a size is given, Ui's 100 x 100.
        Img(rect, "button");
        Button button = rect.gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>
    /// An inactive screen under Screens; a popup leaves the screen below it open.
    /// </summary>
    public static T Screen<T>(string name, bool popup) where T : ScreenMenuBase
    {
        // Stretched over Screens and deactivated before T is added, so the screen starts hidden;
        // ShowBack starts false and callers turn it or ShowCoins on.
        RectTransform rect = Ui(name, Screens);
        rect.gameObject.SetActive(false);
        T scr = rect.gameObject.AddComponent<T>();
        scr.IsPopup = popup;
        scr.ShowBack = false;
        return scr;
    }

    /// <summary>
    /// The screen's sliding window, with buttons of those names (null: none) for the window's
    /// back, next and restart; Escape presses the first of them. Returns the window's body.
    /// </summary>
    public static RectTransform Window(ScreenMenuBase scr, string back, string next, string restart)
    {
        RectTransform rect = Ui("Window", scr.transform);
        // Anchored at the parent's centre and 800 x 500.
        rect.anchorMin = rect.anchorMax = new Vector2(0.5f, 0.5f);
        rect.sizeDelta = new Vector2(800, 500);
        Img(rect, "window");
        UiWindow wnd = rect.gameObject.AddComponent<UiWindow>()
            .Set("rectRef", rect)
            .Set("animRef", rect.gameObject.AddComponent<Animator>())
            .Set("groupRef", rect.gameObject.AddComponent<CanvasGroup>());
        // UiMaxSize gets DefaultSize 800 and MaxSize 1000.
        rect.gameObject.AddComponent<UiMaxSize>().Set("DefaultSize", 800f).Set("MaxSize", 1000f);
        // The switcher binds the buttons found under its first child when it is enabled.
        rect.gameObject.AddComponent<UiWindowContentSwitcher>().Set("windowRef", wnd);
        // Content and Buttons are both stretched over the window, giving the Content/Buttons path
        // MenuRewards looks up.
        RectTransform buttons = Ui("Buttons", Ui("Content", rect));
        // In the 800-wide body, back goes left at x 100, next right at 700 and restart in the
        // middle at 400, all at y 50.
        Button b = back != null ? Btn(back, buttons, 100, 50) : null;
        Button n = next != null ? Btn(next, buttons, 700, 50) : null;
        Button r = restart != null ? Btn(restart, buttons, 400, 50) : null;
        buttons.gameObject.AddComponent<UiWindowButtons>()
            .Set("ButtonBack", b).Set("ButtonNext", n).Set("ButtonRestart", r).Set("ButtonEscape", b ?? r ?? n);
        scr.WindowRef = wnd;
        return rect;
    }

    static ScreenLevelSelect BuildMap(RectTransform sky)
    {
        ScreenLevelSelect map = Screen<ScreenLevelSelect>("Map", false);
        map.ShowBack = map.ShowCoins = true;
        GameObject go = map.gameObject;
        map.Set("GroupRef", go.AddComponent<CanvasGroup>())
            .Set("syncRef", go.AddComponent<SyncEnabled>().Set("objects", new[] { sky.gameObject }));

        RectTransform scroll = Ui("Scroll", go.transform);
        ScrollRect scrollRect = scroll.gameObject.AddComponent<ScrollRect>();
        RectTransform content = MapContent = Ui("Content", scroll);
        // anchorMin (0, 1) with anchorMax still (1, 1) spans the full width at the top; with the
        // pivot on its top edge, the 2720 px content hangs down from there.
        content.anchorMin = new Vector2(0, 1);
        content.pivot = new Vector2(0.5f, 1);
        content.sizeDelta = new Vector2(0, 2720);
        scrollRect.content = content;
        Img(Ui("Ground", content), "map");

        // Decor: clouds of a random look, a critter that plays now and then or when tapped.
        for (int i = 0; i < 3; i++)
        {
            // Clouds sit at x 200, 650 and 1100, and y 700, 1500 and 2300.
            RectTransform cloud = Ui("Cloud" + (i + 1), content, 200 + i * 450, 700 + i * 800, 300, 150);
            cloud.gameObject.AddComponent<RandomImage>().Set("ImageRef", Img(cloud, "cloud1"))
                .Set("Sprites", new[] { Resources.Load<Sprite>("cloud1"), Resources.Load<Sprite>("cloud2") });
            // RandomSize is added to each cloud.
            cloud.gameObject.AddComponent<RandomSize>();
        }
        RectTransform critter = Ui("Critter", content, 1000, 400);
        Img(critter, "critter");
        critter.gameObject.AddComponent<RandomizedAnim>().Set("animRef", critter.gameObject.AddComponent<Animator>());
        // Its "fx" clip calls PlaySound.
        critter.GetComponent<Animator>().AddEvent("fx", "PlaySound");
        critter.gameObject.AddComponent<AnimationSoundEvent>().Set("sfx", "Critter");

        RectTransform dots = Ui("Dots", content);
        LevelButton[] buttons = new LevelButton[LevelMgr.LevelMax];
        for (int i = 0; i < buttons.Length; i++)
        {
            // The path zigzags up the map, 120 px a level.
            Button button = Btn("Level" + (i + 1), dots, i % 2 == 0 ? 540 : 740, 200 + i * 120);
            // A 40 x 40 star centred at 50, 90 in the 100 x 100 button, near its top middle.
            Image star = Img(Ui("Star", button.transform, 50, 90, 40, 40), "star");
            Image glow = Img(Ui("Glow", button.transform), "glow");
            buttons[i] = button.gameObject.AddComponent<LevelButton>()
                .Set("buttonRef", button).Set("starRef", star.gameObject).Set("glowRef", glow.gameObject).Set("level", i);
            // Clicks call the LevelButton's OnClicked directly.
            button.onClick.AddListener(buttons[i].OnClicked);
        }

        // Made after the dots, so the fog draws over them; it is stretched over the whole map
        // content.
        RectTransform fog = Ui("Fog", content);
        ParticleSystem particles = fog.gameObject.AddComponent<ParticleSystem>();
        RescaleFog rescale = fog.gameObject.AddComponent<RescaleFog>()
            .Set("RectSelf", fog).Set("RectFogParent", content).Set("FogRef", particles)
            .Set("FogPlane", Img(fog, "fog")).Set("FogGradient", Img(Ui("Edge", fog), "fog_edge"));
        dots.gameObject.AddComponent<Dots>().Set("buttons", buttons).Set("fogRef", rescale);

        // The Endless button sits on the map screen itself, outside the scroll, so it does not
        // move with the map.
        Btn("Endless", go.transform, 1180, 100, map.LoadEndless);
        // Set hands back the map screen, so the chain's result is what Build stores.
        return map.Set("ScrollRef", scrollRect).Set("ContentRef", content).Set("dots", dots.GetComponent<Dots>())
            .Set("MaskRef", scroll.gameObject.AddComponent<RectMask2D>());
    }

    static ScreenMenuSettings BuildSettings()
    {
        // A popup, so the screen below stays open.
        ScreenMenuSettings settings = Screen<ScreenMenuSettings>("Settings", true);
        RectTransform body = Window(settings, "Close", null, null);
        Button services = Btn("Services", body, 300, 300, settings.Services_OnClicked);
        // A cross image over the Services button, handed over as buttonServicesDisable.
        GameObject off = Img(Ui("ServicesOff", services.transform), "cross").gameObject;
        Button achievements = Btn("Achievements", body, 500, 300, settings.Achievements_OnClicked);
        return settings.Set("buttonAchievements", achievements).Set("buttonServicesDisable", off);
    }

    static ScreenMenuDebug BuildDebug()
    {
        ScreenMenuDebug debug = Screen<ScreenMenuDebug>("Debug", false);
        debug.ShowBack = true;
        Transform t = debug.transform;
        Img((RectTransform)t, "panel");
        RectTransform level = Ui("LevelUnlocked", t, 640, 600, 800, 60);
        Slider slider = level.gameObject.AddComponent<Slider>();
        // With wholeNumbers on and minValue left at its default of 0, the slider moves in steps
        // from 0 to LevelMax; the bar shares that maximum.
        slider.maxValue = LevelMgr.LevelMax;
        slider.wholeNumbers = true;
        EnergyBar bar = Ui("Bar", level).gameObject.AddComponent<EnergyBar>();
        bar.valueMax = LevelMgr.LevelMax;
        level.gameObject.AddComponent<UiEnergyBarSlider>().Set("sliderRef", slider).Set("barRef", bar);
        // Two save slots, two load slots and three reset buttons, handed over as arrays in this
        // order.
        Button[] save = { Btn("Save1", t, 200, 400), Btn("Save2", t, 400, 400) };
        Button[] load = { Btn("Load1", t, 200, 250), Btn("Load2", t, 400, 250) };
        Button[] reset = { Btn("Reset0", t, 200, 100), Btn("Reset1", t, 400, 100), Btn("Reset2", t, 600, 100) };
        Btn("ResetAll", t, 1000, 100, debug.ResetProfiles);
        return debug.Set("GroupRef", debug.gameObject.AddComponent<CanvasGroup>())
            .Set("ScrLevelSelect", Mgr.ScrLevelSelect)
            .Set("DebugSliderRef", level.gameObject.AddComponent<DebugInt>().Set("SliderRef", slider))
            .Set("DebugButtonSave", save).Set("DebugButtonLoad", load).Set("DebugButtonReset", reset);
    }

    static void BuildOverlays()
    {
        // Stretched over the canvas and hidden at start.
        RectTransform rect = Ui("Overlays", Canvas);
        GameObject go = rect.gameObject;
        go.SetActive(false);
        // The bar keeps 20 px from the screen's sides, and drags on it don't reach the map.
        go.AddComponent<UiSetSizeDelta>().Set("X", 20f);
        go.AddComponent<UiConsumeDragEvents>();
        ScreenLevelSelect map = Mgr.ScrLevelSelect;
        // Kept in the static Gold so other code can reach the gold counter.
        Gold = Img(Ui("Gold", rect, 1100, 680, 200, 50), "coins").gameObject;
        Button shop = Btn("Shop", rect, 1180, 300, map.OpenShop);
        Button defense = Btn("Defense", rect, 1180, 450, map.OpenDefense);
        RectTransform notify = Ui("Notify", rect, 100, 450);
        notify.gameObject.SetActive(false);
        RectTransform stars = Ui("Stars", rect, 640, 680, 200, 50);
        Img(stars, "star");
        stars.gameObject.SetActive(false);
        Text starsLabel = Label("Count", stars, "");
        // Back pops the screen stack, while the Settings and Debug lambdas read Mgr.ScrSettings
        // and Mgr.ScrDebug only when clicked.
        Mgr.OverlaysRef = go.AddComponent<MenuOverlays>()
            .Set("overlaysParent", go)
            .Set("buttonBack", Btn("Back", rect, 80, 640, Mgr.Pop))
            .Set("gold", Gold)
            .Set("buttonShop", shop)
            .Set("lockShop", Img(Ui("Lock", shop.transform), "lock").gameObject)
            .Set("buttonDefense", defense)
            .Set("lockDefense", Img(Ui("Lock", defense.transform), "lock").gameObject)
            .Set("buttonSettings", Btn("Settings", rect, 100, 100, () => Mgr.Push(Mgr.ScrSettings)))
            .Set("buttonComic", Btn("Comic", rect, 100, 250, map.OpenComic))
            .Set("buttonNotify", notify.gameObject.AddComponent<UiButtonCollectNotification>().Set("bellRef", Img(notify, "bell")))
            .Set("stars", stars.gameObject.AddComponent<StarsOverlay>().Set("labelRef", starsLabel))
            .Set("debugK2p", Btn("Debug", rect, 640, 40, () => Mgr.Push(Mgr.ScrDebug)).gameObject);
        // The stars bar spans the top from Back's right edge to the gold's left edge.
        stars.anchorMax = Vector2.right;
        // rect.Find("Back") finds the Back button made inside the Set chain above, so this line
        // has to run after that chain.
        stars.gameObject.AddComponent<UiFitBetween>().Set("ControlLeft", rect.Find("Back")).Set("ControlRight", Gold.transform);
    }
}

using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu scene's shop part: the gold on the overlay, the spell shop, the defense screen, their
/// confirmations and the screen that sells gold. Sprites are blank placeholders.
/// </summary>
public static class MenuShop
{
    /// <summary>
    /// Builds the spell shop, the three confirmation screens, the defense screen and the gold
    /// screen, and hands each to the menu's ScreenMgrMenu. SpellBook.Count sizes every per-spell
    /// array.
    /// </summary>
    public static void Build()
    {
        ScreenMgrMenu mgr = MenuScene.Mgr;
        GlobalBehaviour<ProfileLoader>.Instance.gameObject.AddComponent<SpellLoader>();
        // The overlay's gold label sits at (100, 25) under the Gold object and starts empty.
        MenuScene.Gold.AddComponent<GoldOverlay>().Set("labelGold", Tmp("Amount", MenuScene.Gold.transform, 100, 25));

        // The loop reads book.Spells[i] for every id below SpellBook.Count, so the SpellBook asset
        // must hold at least that many spells.
        SpellBook book = Resources.Load<SpellBook>("SpellBook");
        Shop shop = MenuScene.Screen<Shop>("Shop", false);
        shop.ShowCoins = true;
        RectTransform body = MenuScene.Window(shop, "Close", null, null);
        UiButtonUpgradeSpell[] spells = new UiButtonUpgradeSpell[SpellBook.Count];
        UiButtonUpgradeAttack[] attacks = new UiButtonUpgradeAttack[SpellBook.Count];
        for (int i = 0; i < SpellBook.Count; i++)
        {
            string name = book.Spells[i].NameVisible;
            // Spell columns are 250 apart from x 150, so spells 0, 1 and 2 sit at 150, 400 and
            // 650. The slot is at y 400, the spell upgrade at 250 and the attack upgrade at 120.
            Slot(body, i, name, 150 + i * 250);
            spells[i] = Upgrade<UiButtonUpgradeSpell>(body, "Upgrade" + name, 150 + i * 250, 250, false);
            attacks[i] = Upgrade<UiButtonUpgradeAttack>(body, "UpgradeAttack" + name, 150 + i * 250, 120, false);
        }
        mgr.ScrShop = shop.Set("buttonsSpell", spells).Set("buttonsAttack", attacks);

        // Each Confirm call points body at its own new window, so a screen's parts must be built
        // before the next Confirm call.
        ScreenMenuConfirmSpell confirmSpell = Confirm<ScreenMenuConfirmSpell>("ConfirmSpell", out body);
        mgr.ScrConfirmSpell = confirmSpell.Set("ButtonUpgradeSpell", Upgrade<UiButtonUpgradeSpell>(body, "BuySpell", 400, 250, true))
            .Set("LabelName", Tmp("Name", body, 400, 450)).Set("LabelPrice", Tmp("Price", body, 400, 120));
        ScreenMenuConfirmAttack confirmAttack = Confirm<ScreenMenuConfirmAttack>("ConfirmAttack", out body);
        mgr.ScrConfirmAttack = confirmAttack.Set("ButtonUpgradeSpell", Upgrade<UiButtonUpgradeAttack>(body, "BuyAttack", 400, 250, true))
            .Set("LabelName", Tmp("Name", body, 400, 450)).Set("LabelPrice", Tmp("Price", body, 400, 120));
        ScreenMenuConfirmSkill confirmSkill = Confirm<ScreenMenuConfirmSkill>("ConfirmSkill", out body);
        // The skill button is made as the type SkillButton names, so it gets the same parts as any
        // other upgrade button.
        mgr.ScrConfirmSkill = confirmSkill.Set("ButtonUpgradeSkill", Upgrade<UiButtonUpgrade>(body, "BuySkill", 400, 250, true, SkillButton).Set("skillIcons", SkillIcons()))
            .Set("LabelName", Tmp("Name", body, 400, 450)).Set("LabelPrice", Tmp("Price", body, 400, 120));

        ScreenMenuDefense defense = MenuScene.Screen<ScreenMenuDefense>("Defense", false);
        defense.ShowCoins = true;
        body = MenuScene.Window(defense, "Close", null, null);
        mgr.ScrDefense = defense
            .Set("ButtonUpgradeShield", Skill(body, "Shield", SkillsData.ESkill.ShieldHp, 250))
            .Set("ButtonUpgradeObstacles", Skill(body, "Obstacles", SkillsData.ESkill.ObstaclesHp, 550));

        // Closing the gold screen goes through the overlay's back, not a window button.
        shop.ScrGold = BuildGold();
    }

    /// <summary>
    /// The gold products over the billing stand-in; the overlay's back closes it.
    /// </summary>
    static ScreenMenuBase BuildGold()
    {
        ScreenMenuBase gold = MenuScene.Screen<ScreenMenuBase>("Gold", true);
        gold.ShowBack = gold.ShowCoins = true;
        gold.Set("GroupRef", gold.gameObject.AddComponent<CanvasGroup>());
        MenuScene.Img(MenuScene.Ui("Panel", gold.transform, 640, 360, 1000, 400), "window");
        string[] ids = { "GoldSmall", "GoldMedium", "GoldLarge" };
        UiProductEntry[] entries = new UiProductEntry[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            // Product buttons are 300 apart from x 340, so they sit at 340, 640 and 940. The
            // middle one is at the panel's centre, 640.
            Button button = MenuScene.Btn("Buy" + ids[i], gold.transform, 340 + i * 300, 360);
            // Each product is loaded from "Products/" plus its id. If no asset has that name,
            // Resources.Load gives null.
            entries[i] = button.gameObject.AddComponent<UiProductEntry>()
                .Set("product", Resources.Load<GoldProductData>("Products/" + ids[i])).Set("buttonRef", button)
                .Set("labelCoins", Tmp("Coins", button.transform, 50, 80)).Set("labelDollars", Tmp("Dollars", button.transform, 50, 20))
                .Set("iconRef", MenuScene.Img(MenuScene.Ui("Icon", button.transform, 50, 50, 60, 60), "icon"));
        }
        gold.gameObject.AddComponent<UiProductList>().Set("entries", entries);
        return gold;
    }

    /// <summary>
    /// The caller fills body, the window under the Cancel button. The screen shows coins.
    /// </summary>
    static T Confirm<T>(string name, out RectTransform body) where T : ScreenMenuBase
    {
        T scr = MenuScene.Screen<T>(name, true);
        scr.ShowCoins = true;
        body = MenuScene.Window(scr, "Cancel", null, null);
        return scr;
    }

    /// <summary>
    /// id becomes the slot's SpellId. The lock icon starts hidden.
    /// </summary>
    public static UiShopSpellSlot Slot(Transform parent, int id, string spell, float x)
    {
        RectTransform rect = MenuScene.Ui("Slot" + spell, parent, x, 400, 240, 150);
        Button buy = MenuScene.Btn("Buy" + spell, rect, 190, 75);
        Image lockIcon = MenuScene.Img(MenuScene.Ui("Lock", rect), "lock");
        lockIcon.gameObject.SetActive(false);
        return rect.gameObject.AddComponent<UiShopSpellSlot>()
            .Set("LabelName", Tmp("Name", rect, 120, 140)).Set("LabelPrice", Tmp("Price", buy.transform, 50, 30))
            .Set("LabelCharges", Tmp("Charges", rect, 60, 20)).Set("GroupRef", rect.gameObject.AddComponent<CanvasGroup>())
            .Set("ButtonBuy", buy).Set("BarCharges", MenuScene.Ui("Bar", rect, 60, 40, 120, 20).gameObject.AddComponent<EnergyBar>())
            .Set("GoldIcon", MenuScene.Img(MenuScene.Ui("Coin", buy.transform, 50, 70, 30, 30), "coin"))
            .Set("SpellIcon", MenuScene.Img(MenuScene.Ui("Icon", rect, 60, 90, 80, 80), "icon"))
            .Set("SpellFrame", MenuScene.Img(MenuScene.Ui("Frame", rect, 60, 90, 90, 90), "frame0"))
            .Set("ParticlesFrame", Particles(rect)).Set("LockIcon", lockIcon)
            .Set("SpellId", id).Set("Level2Frame", Sprites("frame")).Set("SndBought", "ShopBought").Set("SndError", "ShopError");
    }

    // UiButtonUpgradeSkill is internal to the game's assembly.
    static readonly System.Type SkillButton = typeof(UiButtonUpgrade).Assembly.GetType("UiButtonUpgradeSkill");

    /// <summary>
    /// Upgrade puts the "Name" label directly under the group that holds the component, so Find
    /// reaches it from the button's transform. Renaming that child makes this line throw.
    /// </summary>
    static UiButtonUpgrade Skill(Transform parent, string name, SkillsData.ESkill skill, float x)
    {
        UiButtonUpgrade button = Upgrade<UiButtonUpgrade>(parent, "Upgrade" + name, x, 250, false, SkillButton)
            .Set("SkillId", skill).Set("skillIcons", SkillIcons());
        button.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = name;
        return button;
    }

    /// <summary>
    /// An upgrade button's group: icon, frame, level, name, stats and the button named name.
    /// </summary>
    static T Upgrade<T>(Transform parent, string name, float x, float y, bool showStats, System.Type type = null) where T : UiButtonUpgrade
    {
        RectTransform rect = MenuScene.Ui(name + "Group", parent, x, y, 240, 120);
        Button button = MenuScene.Btn(name, rect, 190, 60);
        // A null type falls back to T. A non-null type must derive from T, or the cast throws.
        return ((T)rect.gameObject.AddComponent(type ?? typeof(T))).Set("ShowUpgradeStats", showStats)
            .Set("IconRef", MenuScene.Img(MenuScene.Ui("Icon", rect, 40, 60, 60, 60), "icon"))
            .Set("FrameRef", MenuScene.Img(MenuScene.Ui("Frame", rect, 40, 60, 70, 70), "frame0"))
            .Set("ParticlesFrame", Particles(rect))
            .Set("LevelRef", MenuScene.Img(MenuScene.Ui("Level", rect, 40, 10, 40, 20), "roman0"))
            .Set("ButtonUpgradeRef", button).Set("LabelButtonUpgradeRef", Tmp("Caption", button.transform, 50, 50))
            .Set("LabelNameRef", Tmp("Name", rect, 120, 110)).Set("LabelDescriptionRef", Tmp("Stats", rect, 120, 30))
            .Set("Level2Roman", Sprites("roman")).Set("Level2Frame", Sprites("frame"));
    }

    /// <summary>
    /// Each call makes a new array: shield first, then obstacles.
    /// </summary>
    static Sprite[] SkillIcons()
    {
        return new[] { Resources.Load<Sprite>("icon_shield"), Resources.Load<Sprite>("icon_obstacles") };
    }

    static ParticleSystem Particles(Transform parent)
    {
        // The object starts inactive, so the particle system does nothing until something
        // activates it.
        RectTransform rect = MenuScene.Ui("Particles", parent);
        rect.gameObject.SetActive(false);
        return rect.gameObject.AddComponent<ParticleSystem>();
    }

    static Sprite[] Sprites(string prefix)
    {
        // Loads prefix0 to prefix5. Any that is missing stays null in its place.
        Sprite[] sprites = new Sprite[6];
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i] = Resources.Load<Sprite>(prefix + i);
        }
        return sprites;
    }

    /// <summary>
    /// Each label is 200 by 40, centred at x and y. The text defaults to empty.
    /// </summary>
    public static TextMeshProUGUI Tmp(string name, Transform parent, float x, float y, string text = "")
    {
        TextMeshProUGUI label = MenuScene.Ui(name, parent, x, y, 200, 40).gameObject.AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }
}

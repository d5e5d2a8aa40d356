/*
 * Adds the spell machinery to GameplayScene.Spells: a spell cursor, one HUD slot and one hero per
 * slot index, the dragged icon, three casters, a fireball-explosion prefab, a notification prefab
 * and the in-game shop. Slot i, hero i and Names[i] share an index, and the cursor sprites and
 * casters follow the same fireball, lightning, blizzard order. It loads the SpellBook asset and
 * reads its Spells by index, and ends by setting GameplayScene.Mgr.ScrShop, which
 * GameplayScene.Build later hands to PlayerBack.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Gameplay scene's spells: the HUD slots and the dragged icon, the cursor, the casters, the
/// explosion pool, the heroes, the spell pop-ups and the in-game shop with its gold screen.
/// </summary>
public static class GameplaySpells
{
    /// <summary>
    /// Indexed by slot id in Slot, BuildHero and BuildShop, so it needs at least
    /// PlayerSpells.SlotNum entries.
    /// </summary>
    static readonly string[] Names = { "Fireball", "Lightning", "Blizzard" };

    public static void Build()
    {
        PlayerSpells spells = GameplayScene.Spells;
        SpellBook book = Resources.Load<SpellBook>("SpellBook");
        Transform field = GameplayScene.Field;
        GameplayScene.Globals.AddComponent<SpellLoader>();

        SpriteRenderer mark = GameplayScene.Sprite("SpellCursor", field, null);
        mark.enabled = false;
        // Cursor sprites in slot order: fireball, lightning, blizzard.
        spells.Set("CursorRef", mark.gameObject.AddComponent<SpellCursor>().Set("SpriteRef", mark)
            .Set("Sprites", new[] { Sprite("cursor_fireball"), Sprite("cursor_lightning"), Sprite("cursor_blizzard") }));

        // Slots top left, over the sky; the dragged icon draws above them.
        RectTransform bar = MenuScene.Ui("Spells", GameplayScene.Hud, 200, 640, 360, 100);
        // The loop runs SlotNum times and indexes book.Spells, Names and spells.Slots, so each of
        // those must hold at least SlotNum entries.
        Hero[] heroes = new Hero[PlayerSpells.SlotNum];
        for (int i = 0; i < PlayerSpells.SlotNum; i++)
        {
            spells.Slots[i] = Slot(i, book.Spells[i], bar);
            heroes[i] = BuildHero(i, field);
        }
        RectTransform drag = MenuScene.Ui("SpellDragged", GameplayScene.Hud, 0, 0, 80, 80);
        // raycastTarget off lets touches pass through the dragged icon to whatever lies under it.
        Image icon = drag.gameObject.AddComponent<Image>();
        icon.raycastTarget = false;
        spells.DragCursor = drag.gameObject.AddComponent<SpellDragged>().Set("IconRef", icon);
        drag.gameObject.SetActive(false);
        // GameplayInput reads this array back from HeroesRef under Refs.
        spells.HeroesRef = GameplayScene.Child("Heroes", field).AddComponent<Heroes>().Set("Refs", heroes);

        GameObject casters = GameplayScene.Child("Casters", field);
        SpriteRenderer bolt = GameplayScene.Sprite("Bolt", casters.transform, "lightning");
        bolt.enabled = false;
        // Stretched 30 times along x into a long bolt; hidden until used.
        bolt.transform.localScale = new Vector3(30f, 1f, 1f);
        SpriteRenderer snow = GameplayScene.Sprite("Blizzard", casters.transform, "blizzard");
        snow.enabled = false;
        // On the Spell layer with a 40 x 10 collider that starts disabled, so the area touches
        // nothing until it is enabled.
        snow.gameObject.layer = Layers.Spell;
        BoxCollider2D area = snow.gameObject.AddComponent<BoxCollider2D>();
        area.size = new Vector2(40f, 10f);
        area.enabled = false;
        // Caster order matches the slot order; the blizzard caster sits on the snow object itself,
        // the other two on Casters.
        spells.SpellCasters = new SpellCastBase[] {
            casters.AddComponent<SpellCastFireball>(),
            casters.AddComponent<SpellCastLightning>().Set("BoltRef", bolt),
            snow.gameObject.AddComponent<SpellCastBlizzard>().Set("AreaRef", area).Set("SnowRef", snow) };

        // The explosion prefab is made at the scene root and handed to SpellEffectMetaMgr in a
        // one-entry list.
        SpellFireballExplosion explosion = GameplayScene.Sprite("Explosion", null, "explosion").gameObject.AddComponent<SpellFireballExplosion>();
        Engine.Prefab(explosion.gameObject);
        GameplayScene.Child("SpellEffects", field).AddComponent<SpellEffectMetaMgr>().Set("Prefabs", new SpellEffect[] { explosion });

        // Notifications are centred at 640, 460 on the canvas in a 200 x 60 box.
        RectTransform popups = MenuScene.Ui("Notifications", GameplayScene.Canvas, 640, 460, 200, 60);
        popups.gameObject.AddComponent<NotificationMgr>().Set("Prefab", Notification(book));

        GameplayScene.Mgr.ScrShop = BuildShop();
    }

    static SpellSlot Slot(int id, SpellStats spell, Transform bar)
    {
        // Slot x is 60 + id * 120, so ids 0, 1 and 2 land at 60, 180 and 300 inside the 360-wide
        // bar, all at y 50, the bar's vertical middle.
        RectTransform rect = MenuScene.Ui("Slot" + Names[id], bar, 60 + id * 120, 50);
        Image lockIcon = MenuScene.Img(MenuScene.Ui("Lock", rect), "lock");
        lockIcon.gameObject.SetActive(false);
        Image cooldown = MenuScene.Img(MenuScene.Ui("Cooldown", rect), "cooldown");
        // Filled so the cooldown image can be drawn in part by its fill amount.
        cooldown.type = Image.Type.Filled;
        return rect.gameObject.AddComponent<SpellSlot>()
            .Set("IconRef", rect.gameObject.AddComponent<Image>())
            .Set("LabelCharges", MenuScene.Label("Charges", rect, ""))
            .Set("CooldownRef", cooldown)
            .Set("LockRef", lockIcon.gameObject)
            .Set("Spell", spell)
            .Set("SpellId", id);
    }

    // A mage on the wall, its bones drawn by HeroSkin; Heroes turns it on when the game starts.
    static Hero BuildHero(int id, Transform field)
    {
        GameObject go = GameplayScene.Child("Hero" + Names[id], field);
        // Heroes stand at x 8.3, with y 1.2 - 2 * id: 1.2, -0.8 and -2.8 for ids 0 to 2.
        go.transform.position = new Vector3(8.3f, 1.2f - id * 2f);
        HeroSkin skin = go.AddComponent<HeroSkin>();
        foreach (string bone in new[] { "Head", "ArmLeft", "ArmRight", "Body", "Weapon", "Sign" })
        {
            // Only the Body bone gets a sprite, named from the spell, e.g. "hero_fireball" for id
            // 0; the other bones start empty.
            skin.Set("Bone" + bone, GameplayScene.Sprite(bone, go.transform, bone == "Body" ? "hero_" + Names[id].ToLower() : null));
        }
        Hero hero = go.AddComponent<Hero>().Set("SkinRef", skin).Set("AnimRef", go.AddComponent<Animator>());
        // Disabled until turned on.
        hero.enabled = false;
        return hero;
    }

    static SpellNotification Notification(SpellBook book)
    {
        RectTransform rect = MenuScene.Ui("SpellNotification", null);
        SpellNotification n = rect.gameObject.AddComponent<SpellNotification>()
            .Set("GroupRef", rect.gameObject.AddComponent<CanvasGroup>())
            .Set("IconRef", MenuScene.Img(MenuScene.Ui("Icon", rect, 20, 30, 50, 50), "icon"))
            .Set("LabelRef", MenuScene.Label("Label", rect, ""))
            .Set("SpellIcons", new[] { book.Spells[0].Icon, book.Spells[1].Icon, book.Spells[2].Icon });
        Engine.Prefab(rect.gameObject);
        return n;
    }

    static Shop BuildShop()
    {
        Shop shop = GameplayScene.Screen<Shop>("Shop");
        // The shop window has only a back button, named Close.
        RectTransform body = MenuScene.Window(shop, "Close", null, null);
        for (int i = 0; i < PlayerSpells.SlotNum; i++)
        {
            // Shop slots are placed at x 150, 400 and 650.
            MenuShop.Slot(body, i, Names[i], 150 + i * 250);
        }
        RectTransform coins = MenuScene.Ui("Gold", shop.transform, 1100, 680, 200, 50);
        // The gold counter sits top right, at 1100, 680, with its amount label inside.
        MenuScene.Img(coins, "coins").gameObject.AddComponent<GoldOverlay>().Set("labelGold", MenuShop.Tmp("Amount", coins, 100, 25));
        ScreenMenuMoreGold gold = GameplayScene.Screen<ScreenMenuMoreGold>("MoreGold");
        // The more-gold screen's window has only a next button, named Continue.
        MenuScene.Label("Offer", MenuScene.Window(gold, null, "Continue", null), "Get more gold");
        shop.ScrGold = gold;
        return shop;
    }

    static Sprite Sprite(string name)
    {
        // Resources.Load gives null when no sprite of that name exists.
        return Resources.Load<Sprite>(name);
    }
}

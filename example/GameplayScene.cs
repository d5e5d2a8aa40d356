/*
 * Creates the Gameplay scene's objects in code: the camera, an event system, a Globals object
 * carrying the game's managers, the UI canvas with its screen manager, HUD and completed screen,
 * and a Field transform holding the base, the unit prefab and the status-effect prefabs. The
 * static fields are filled in that order and then read by GameplaySpells, GameplayObstacles,
 * GameplayTutorial and GameplayInput, which Build calls afterwards, so those calls depend on
 * Globals, Field, Canvas, Mgr, Hud and Spells already being set. Child, Sprite and Screen are the
 * shared helpers the other parts use to make objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the Gameplay scene as the scene file would hold it. Other parts plug in with one call
/// line each (marked below), through the static fields.
/// </summary>
public static class GameplayScene
{
    // The singletons' object.
    public static GameObject Globals;
    // World objects: the base, units, effects.
    public static Transform Field;
    /// <summary>
    /// The root UI object; the Canvas component on it also goes to PlayerState as HudRef.
    /// </summary>
    public static RectTransform Canvas;
    /// <summary>
    /// The screen manager on Canvas/Screens; Screen&lt;T&gt; parents new screens under it, so it
    /// must be set before any Screen call.
    /// </summary>
    public static ScreenMgrGame Mgr;
    // The HUD screen, at the bottom of the stack during play.
    public static RectTransform Hud;
    /// <summary>
    /// Added bare in Build; GameplaySpells fills it and GameplayInput reads its heroes.
    /// </summary>
    public static PlayerSpells Spells;

    // The scene's main camera, as each scene file holds one.
    public static void MainCamera()
    {
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        // Placed at z -10, so world sprites at z 0 lie in front of the camera, which looks along
        // +z.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
    }

    public static void Build()
    {
        MainCamera();
        new GameObject("EventSystem").AddComponent<EventSystem>();

        Globals = new GameObject("Globals");
        Globals.AddComponent<ProfileLoader>();
        Globals.AddComponent<SettingsLoader>();
        Globals.AddComponent<LevelMgr>();
        Globals.AddComponent<PlayerState>();
        Globals.AddComponent<PlayerScore>();
        Globals.AddComponent<ScreenHelper>();
        RailsMgr rails = Globals.AddComponent<RailsMgr>();
        // Five rails 1.2 apart, from 1.2 down to -3.6, and six columns 2 apart, from -6 to 4.
        rails.Rails = new[] { Rail(1.2f), Rail(0f), Rail(-1.2f), Rail(-2.4f), Rail(-3.6f) };
        rails.Columns = new[] { -6f, -4f, -2f, 0f, 2f, 4f };
        Globals.AddComponent<SequenceSpawner>();
        // GameplaySpells gives PlayerSpells its cursor, slots, casters and heroes.
        Spells = Globals.AddComponent<PlayerSpells>();

        // The canvas and HUD are made before the field, since BuildUnits puts the boss bar on Hud.
        Canvas = MenuScene.Ui("Canvas", null);
        Globals.GetComponent<PlayerState>().HudRef = Canvas.gameObject.AddComponent<Canvas>();
        RectTransform screens = MenuScene.Ui("Screens", Canvas);
        Mgr = screens.gameObject.AddComponent<ScreenMgrGame>();
        Mgr.ScrHud = Screen<ScreenBase>("Hud");
        Hud = (RectTransform)Mgr.ScrHud.transform;
        // One ScreenCompleted object serves both as the completed screen and as the game-over
        // screen.
        Mgr.ScrCompleted = Mgr.ScrGameover = BuildCompleted();

        Field = new GameObject("Field").transform;
        BuildBase();
        BuildUnits();

        // Other parts' call lines go here.
        GameplaySpells.Build();
        GameplayObstacles.Build();
        GameplayTutorial.Build();
        GameplayInput.Build();

        // Back during play opens the shop.
        Hud.gameObject.AddComponent<PlayerBack>().Set("ScreenTarget", Mgr.ScrShop);
    }

    /// <summary>
    /// Wraps a y position in a Rail.
    /// </summary>
    static Rail Rail(float y)
    {
        return new Rail { Position = y };
    }

    public static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // SetParent with worldPositionStays false keeps the new object's local position, rotation
        // and scale at their defaults; a null parent leaves it at the root.
        go.transform.SetParent(parent, false);
        return go;
    }

    // A child drawing that sprite (null: one a script sets).
    public static SpriteRenderer Sprite(string name, Transform parent, string sprite)
    {
        SpriteRenderer r = Child(name, parent).AddComponent<SpriteRenderer>();
        // A null name leaves the renderer empty; Resources.Load also gives null when no sprite of
        // that name exists.
        r.sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
        return r;
    }

    public static T Screen<T>(string name) where T : ScreenBase
    {
        // Stretched over the screen manager's object and deactivated before the component is
        // added, so a new screen starts hidden.
        RectTransform rect = MenuScene.Ui(name, Mgr.transform);
        rect.gameObject.SetActive(false);
        return rect.gameObject.AddComponent<T>();
    }

    static ScreenCompleted BuildCompleted()
    {
        ScreenCompleted scr = Screen<ScreenCompleted>("Completed");
        Transform t = scr.transform;
        // The panel is 800 x 500, centred at 640, 360 from the screen's bottom-left corner; Map
        // and Restart sit to the left and middle at y 180, and Next to the right.
        MenuScene.Img(MenuScene.Ui("Panel", t, 640, 360, 800, 500), "window");
        MenuScene.Btn("Map", t, 340, 180, scr.BackClicked);
        MenuScene.Btn("Restart", t, 640, 180, scr.RestartClicked);
        // Set hands back the screen itself, so the chain's result is the ScreenCompleted that
        // Build stores.
        return scr.Set("GroupRef", scr.gameObject.AddComponent<CanvasGroup>())
            .Set("TitleRef", MenuScene.Label("Title", t, ""))
            .Set("GoldRef", MenuScene.Label("Gold", t, ""))
            .Set("NextRef", MenuScene.Btn("Next", t, 940, 180, scr.NextClicked));
    }

    static void BuildBase()
    {
        SpriteRenderer sprite = Sprite("Base", Field, "base");
        GameObject go = sprite.gameObject;
        go.layer = Layers.Base;
        // The base stands at x 7.4, to the right of the rails' columns, which end at 4.
        go.transform.position = new Vector3(7.4f, -1.2f);
        BoxCollider2D col = go.AddComponent<BoxCollider2D>();
        // A collider 1 wide and 7 high, a tall strip across the rails.
        col.size = new Vector2(1f, 7f);
        go.AddComponent<BaseDamagable>()
            .Set("ColliderRef", col)
            .Set("SpriteRef", sprite)
            .Set("SpriteBroken", Resources.Load<Sprite>("base_broken"))
            .Set("HeadRef", Child("Head", go.transform).transform);
        // Finds the Head child made inside the Set chain above and lifts it 3.8 units.
        go.transform.Find("Head").localPosition = new Vector3(0f, 3.8f);
        // The HP bar prefab for HpBarMgr is a bare EnergyBar object, kept at the scene root.
        EnergyBar bar = new GameObject("HpBar").AddComponent<EnergyBar>();
        Engine.Prefab(bar.gameObject);
        Child("Bars", Field).AddComponent<HpBarMgr>().Set("Prefab", bar);
    }

    static void BuildUnits()
    {
        // 600 x 30, centred at 640, 680 from the HUD's bottom-left; hidden, with its pulse tween
        // disabled, and both handed to UnitMgr.
        RectTransform bossBar = MenuScene.Ui("BossBar", Hud, 640, 680, 600, 30);
        bossBar.gameObject.SetActive(false);
        TweenScaleCurve pulse = bossBar.gameObject.AddComponent<TweenScaleCurve>();
        pulse.enabled = false;
        Child("Units", Field).AddComponent<UnitMgr>()
            .Set("Prefab", UnitPrefab())
            .Set("BossBarRef", bossBar.gameObject.AddComponent<EnergyBar>())
            .Set("BossBarTween", pulse);

        // StatusReproductionMiniBoss gets Count 1 and Interval 8; the boss controller is made as
        // the last prefab in the same list.
        Child("Effects", Field).AddComponent<StatusEffectMetaMgr>().Set("Prefabs", new StatusEffect[] {
            Effect<StatusStun>("stun"), Effect<StatusHeal>("heal"), Effect<StatusHealer>(null), Effect<StatusBoss>(null),
            Effect<StatusReproductionBoss>(null), Effect<StatusReproductionMiniBoss>(null).Set("Count", 1).Set("Interval", 8f),
            BossPrefab() });
    }

    static T Effect<T>(string sprite) where T : StatusEffect
    {
        // Each effect's object is named after its type, and a null sprite leaves its renderer
        // empty.
        T effect = Sprite(typeof(T).Name, null, sprite).gameObject.AddComponent<T>();
        Engine.Prefab(effect.gameObject);
        return effect;
    }

    static BossController BossPrefab()
    {
        BossController boss = Effect<BossController>("boss");
        // The boss is an Effect-style prefab with its own Animator added.
        return boss.Set("bossAnim", boss.gameObject.AddComponent<Animator>());
    }

    /// <summary>
    /// UnitRefs is the hub: each component gets refs through Set, and refs holds a reference back
    /// to each, so any part reaches the others through it.
    /// </summary>
    static UnitPoolable UnitPrefab()
    {
        GameObject go = new GameObject("Unit");
        UnitRefs refs = go.AddComponent<UnitRefs>();
        refs.PoolableRef = go.AddComponent<UnitPoolable>();
        // The poolable and UnitRefs point at each other.
        refs.PoolableRef.Refs = refs;
        refs.CtrlRef = go.AddComponent<UnitController>().Set("Refs", refs);
        refs.CollisionsRef = go.AddComponent<UnitCollisions>().Set("Refs", refs);
        refs.DamagableRef = go.AddComponent<UnitDamagable>().Set("Refs", refs);
        refs.StateMachineRef = go.AddComponent<UnitStateMachine>().Set("Refs", refs);
        UnitExploded exploded = go.AddComponent<UnitExploded>().Set("Refs", refs)
            .Set("HeightCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)));
        // Disabled until something turns it on; UnitStateJumping holds it as ExplodedRef.
        exploded.enabled = false;
        refs.MoveRef = State<UnitStateWalking>(refs);
        refs.JumpRef = State<UnitStateJumping>(refs).Set("ExplodedRef", exploded);
        refs.DeadRef = State<UnitStateDead>(refs);
        // State order: Idle, Walking, Hit, Jumping, Attacking, Dead. MoveRef, JumpRef and DeadRef
        // are the same instances as entries 1, 3 and 5, not copies.
        refs.StateMachineRef.StateRefs = new UnitState[] {
            State<UnitStateIdle>(refs), refs.MoveRef, State<UnitStateHit>(refs), refs.JumpRef, State<UnitStateAttacking>(refs), refs.DeadRef };
        refs.StatusRef = go.AddComponent<UnitStatus>();
        refs.SoundRef = go.AddComponent<UnitSound>();
        refs.RailRef = go.AddComponent<UnitRail>();
        BoxCollider2D col = go.AddComponent<BoxCollider2D>();
        refs.ColliderRef = col;
        refs.BodyRef = go.AddComponent<Rigidbody2D>();
        refs.SpriteRef = go.AddComponent<SpriteRenderer>();
        refs.AnimRef = go.AddComponent<Animator>();
        // The shadow renderer is a child with no sprite, wrapped by UnitShadow.
        refs.ShadowRef = go.AddComponent<UnitShadow>().Set("RenderRef", Sprite("Shadow", go.transform, null));
        // Every unit may be shot.
        go.AddComponent<Targetable>().Set("DamagableRef", refs.DamagableRef);
        Engine.Prefab(go);
        return refs.PoolableRef;
    }

    static T State<T>(UnitRefs refs) where T : UnitState
    {
        // Added disabled, so no state runs on its own at start.
        T state = refs.gameObject.AddComponent<T>().Set("Refs", refs);
        state.enabled = false;
        return state;
    }
}

/*
 * Wires the Gameplay scene's touch handling: a LeanTouch object, the PlayerAttack with its shot
 * mask, one bullet prefab per hero for BulletMgr, a fake-target prefab, a fixed set of hidden
 * finger trails, the drag indicator, and the four input modes handed to PlayerInput. It reads
 * GameplayScene.Field, Globals, Hud and Spells.HeroesRef, so GameplayScene.Build must have set
 * those, and GameplaySpells.Build must have stored the heroes before this runs. The modes and
 * trails are all created disabled; PlayerInput receives the modes by role, and FingerTrails
 * receives the trail array.
 */
using Lean;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Gameplay scene's touch input: LeanTouch, PlayerInput with its modes, the basic attack with
/// its bullets and point targets, and the finger trails.
/// </summary>
public static class GameplayInput
{
    /// <summary>
    /// Bullet sprite names by hero index: entry i is used for heroes[i], so the order has to follow
    /// the heroes' order in HeroesRef.
    /// </summary>
    static readonly string[] Bullets = { "bullet_fireball", "bullet_lightning", "bullet_blizzard" };

    public static void Build()
    {
        Transform field = GameplayScene.Field;
        new GameObject("LeanTouch").AddComponent<LeanTouch>();
        // The mask holds one bit for each of the Enemy, Boss and Obstacle layers, OR-ed together;
        // the cast turns the int into the LayerMask the field takes.
        GameplayScene.Globals.AddComponent<PlayerAttack>()
            .Set("layerShoot", (LayerMask)(1 << Layers.Enemy | 1 << Layers.Boss | 1 << Layers.Obstacle));

        // Reads the Hero array that GameplaySpells.Build put on HeroesRef under Refs;
        // GameplayScene.Build calls that Build earlier, so the array is already there.
        Hero[] heroes = GameplayScene.Spells.HeroesRef.Get<Hero[]>("Refs");
        Transform[] mages = new Transform[heroes.Length];
        GameObject[] bullets = new GameObject[heroes.Length];
        for (int i = 0; i < heroes.Length; i++)
        {
            mages[i] = heroes[i].transform;
            bullets[i] = Engine.Prefab(GameplayScene.Sprite("Bullet", null, Bullets[i]).gameObject);
        }
        // BulletMgr gets the mages' transforms and the bullet prefabs as two parallel arrays, both
        // heroes.Length long and matched by index.
        GameplayScene.Child("Bullets", field).AddComponent<BulletMgr>().Set("MageRefs", mages).Set("Prefabs", bullets);
        GameObject fake = Engine.Prefab(new GameObject("FakeTarget"));
        GameplayScene.Child("FakeTargets", field).AddComponent<FakeTargetShootMgr>().Set("Prefab", fake.AddComponent<FakeTargetShoot>());

        // One trail per finger, up to FingerTrails.MaxFingers; each starts with its sprite hidden,
        // Emit off and the FxFingerTrail component disabled, so none of them draws at start.
        FxFingerTrail[] trails = new FxFingerTrail[FingerTrails.MaxFingers];
        GameObject trailsGo = GameplayScene.Child("FingerTrails", field);
        for (int i = 0; i < trails.Length; i++)
        {
            SpriteRenderer sprite = GameplayScene.Sprite("Trail" + i, trailsGo.transform, "finger_trail");
            sprite.enabled = false;
            Trail trail = sprite.gameObject.AddComponent<Trail>();
            trail.Emit = false;
            trails[i] = sprite.gameObject.AddComponent<FxFingerTrail>().Set("TrailRef", trail).Set("SpriteRef", sprite);
            trails[i].enabled = false;
        }

        // A 60 x 60 image on the HUD, hidden; the Filled type lets it draw only part of itself by
        // fill amount, and raycastTarget off keeps it from catching touches.
        RectTransform indicator = MenuScene.Ui("DragIndicator", GameplayScene.Hud, 0, 0, 60, 60);
        Image fill = MenuScene.Img(indicator, "drag_indicator");
        fill.type = Image.Type.Filled;
        fill.raycastTarget = false;
        indicator.gameObject.SetActive(false);

        // The modes start off; PlayerInput turns them on. GAME_POINTER set: shots fire at the held
        // finger, faster while it drags fast.
        GameObject input = GameplayScene.Child("Input", GameplayScene.Globals.transform);
        // The array order fixes each mode's role: PlayerInput takes index 0 as shoot, 1 as drag, 2
        // as gesture cast and 3 as button cast. The check is only for null, so GAME_POINTER set to
        // any value selects the pointer mode, whose curve runs from 1 at time 0 to 0.25 at 0.1.
        // The drag mode's mask is the single bit of GameplayObstacles.LayerTouch.
        MonoBehaviour[] modes = {
            System.Environment.GetEnvironmentVariable("GAME_POINTER") == null ? input.AddComponent<InputModeShoot>()
                : input.AddComponent<InputModeShootPointer>().Set("CurveTime", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.1f, 0.25f))),
            input.AddComponent<InputModeDrag>().Set("LayerDrag", (LayerMask)(1 << GameplayObstacles.LayerTouch)).Set("Indicator", fill),
            input.AddComponent<InputModeCastGesture>(),
            input.AddComponent<InputModeCastButton>() };
        foreach (MonoBehaviour mode in modes)
        {
            mode.enabled = false;
        }
        // Camera.main finds the enabled camera tagged MainCamera, which GameplayScene.MainCamera
        // creates at the start of the scene's Build.
        input.AddComponent<PlayerInput>().Set("CamInput", Camera.main).Set("ModeShoot", modes[0]).Set("ModeDrag", modes[1])
            .Set("ModeCastGesture", modes[2]).Set("ModeCastButton", modes[3])
            .Set("TrailsRef", trailsGo.AddComponent<FingerTrails>().Set("trails", trails));
    }
}

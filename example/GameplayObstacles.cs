/*
 * Builds the obstacle prefab and hands it to an ObstacleMgr under the field, then makes a puff
 * sprite prefab for an FxMetaMgr under the same field. The obstacle root sits on the Obstacle
 * layer with a body collider, while a Touch child on LayerTouch carries a second collider, so the
 * shot mask and the drag mode's mask each find their own collider. ObstaclePoolable keeps
 * references to the parts, and ObstacleTouch and ObstacleDamagable are wired to the same glow
 * sprites, animator, renderer and tweens.
 */
using UnityEngine;

/// <summary>
/// The Gameplay scene's obstacles: their pool with the obstacle prefab, the puff effect, and the
/// layer the drag mode grabs them by.
/// </summary>
public static class GameplayObstacles
{
    // A user layer Layers doesn't name: the obstacles' touch areas, which InputModeDrag looks for.
    public const int LayerTouch = 19;

    public static void Build()
    {
        // Obstacle() builds the whole prefab before ObstacleMgr receives it as Prefab.
        GameplayScene.Child("Obstacles", GameplayScene.Field).AddComponent<ObstacleMgr>().Set("Prefab", Obstacle());

        var puff = GameplayScene.Sprite("Puff", null, "puff").gameObject.AddComponent<FxPuff>();
        Engine.Prefab(puff.gameObject);
        GameplayScene.Child("Fx", GameplayScene.Field).AddComponent<FxMetaMgr>().Set("Prefabs", new Fx[] { puff });
    }

    /// <summary>
    /// Returns the ObstaclePoolable component rather than the GameObject, since that component is
    /// what ObstacleMgr's Prefab field is given.
    /// </summary>
    static ObstaclePoolable Obstacle()
    {
        var go = new GameObject("Obstacle") { layer = Layers.Obstacle };
        var o = go.AddComponent<ObstaclePoolable>();
        var box = go.AddComponent<BoxCollider2D>();
        var anim = go.AddComponent<Animator>();

        o.ShadowRef = GameplayScene.Sprite("Shadow", go.transform, null);
        // Scaled 4 by 2 so the shadow is drawn wide and flat under the obstacle.
        o.ShadowRef.transform.localScale = new Vector3(4, 2, 1);
        o.RenderRef = GameplayScene.Sprite("Sprite", go.transform, null);
        o.RandomSpriteRef = o.RenderRef.gameObject.AddComponent<RandomSprite>().Set("RenderRef", o.RenderRef);
        var scale = o.RenderRef.gameObject.AddComponent<TweenScaleCurve>();
        // Starts disabled; ObstacleTouch holds it as ScaleCurve.
        scale.enabled = false;
        var glow = GameplayScene.Sprite("Glow", go.transform, null);
        var glow2 = GameplayScene.Sprite("Glow2", glow.transform, null);
        // Glow2 is a child of Glow, so deactivating Glow hides both glow layers at once.
        glow.gameObject.SetActive(false);
        o.DragRef = GameplayScene.Sprite("Drag", go.transform, "drag_marker");
        o.DragRef.gameObject.SetActive(false);
        var head = GameplayScene.Child("Head", go.transform).transform;
        // The head point sits 0.8 units above the obstacle's origin.
        head.localPosition = new Vector3(0, 0.8f);
        o.Set("HeadRef", head);

        var touchGo = GameplayScene.Child("Touch", go.transform);
        // The touch child goes on LayerTouch while the root stays on Layers.Obstacle, keeping drag
        // hits apart from the body collider.
        touchGo.layer = LayerTouch;
        touchGo.AddComponent<BoxCollider2D>();
        o.TouchRef = touchGo.AddComponent<ObstacleTouch>().Set("Target", go.transform).Set("ObstacleRef", o)
            .Set("SpriteGlow", glow).Set("SpriteGlow2", glow2).Set("ScaleCurve", scale)
            .Set("SndDrag", "ObstacleDrag").Set("SndDrop", "ObstacleDrop");

        var grey = new Gradient();
        // A gradient from white at 0 to grey at 1 with full alpha throughout, given to TweenColor
        // together with the Sprite child's renderer.
        grey.SetKeys(new[] { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.gray, 1) }, new[] { new GradientAlphaKey(1, 0) });
        var color = go.AddComponent<TweenColor>().Set("ColorGradient", grey).Set("SpriteRef", o.RenderRef);
        // AnimBump and ObstacleDamagable share the one Animator added to the root.
        o.BumpRef = go.AddComponent<AnimBump>().Set("animRef", anim);
        o.DamagableRef = go.AddComponent<ObstacleDamagable>().Set("AnimRef", anim).Set("TouchRef", o.TouchRef)
            .Set("RandomSpriteRef", o.RandomSpriteRef).Set("ColliderRef", box).Set("ColorRef", color);
        // So that a shot reaches it.
        go.AddComponent<Targetable>().Set("DamagableRef", o.DamagableRef);

        // Handed to Engine.Prefab only after every child and component is in place.
        Engine.Prefab(go);
        return o;
    }
}

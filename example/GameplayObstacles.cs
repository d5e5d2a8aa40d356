using UnityEngine;

/// <summary>
/// The Gameplay scene's obstacles: their pool with the obstacle prefab, the puff effect, and the
/// layer the drag mode grabs them by.
/// </summary>
public static class GameplayObstacles
{
    // A user layer Layers doesn't name: the obstacles' touch areas, which InputModeDrag looks for.
    const int LayerTouch = 19;

    public static void Build()
    {
        var mgr = new GameObject("Obstacles");
        mgr.transform.SetParent(GameplayScene.Field, false);
        mgr.AddComponent<ObstacleMgr>().Set("Prefab", Obstacle());

        var puff = Part("Puff", null, "puff").gameObject.AddComponent<FxPuff>();
        Engine.Prefab(puff.gameObject);
        var fx = new GameObject("Fx");
        fx.transform.SetParent(GameplayScene.Field, false);
        fx.AddComponent<FxMetaMgr>().Set("Prefabs", new Fx[] { puff });
    }

    static ObstaclePoolable Obstacle()
    {
        var go = new GameObject("Obstacle") { layer = Layers.Obstacle };
        var o = go.AddComponent<ObstaclePoolable>();
        var box = go.AddComponent<BoxCollider2D>();
        var anim = go.AddComponent<Animator>();

        o.ShadowRef = Part("Shadow", go.transform, null);
        o.ShadowRef.transform.localScale = new Vector3(4, 2, 1);
        o.RenderRef = Part("Sprite", go.transform, null);
        o.RandomSpriteRef = o.RenderRef.gameObject.AddComponent<RandomSprite>().Set("RenderRef", o.RenderRef);
        var scale = o.RenderRef.gameObject.AddComponent<TweenScaleCurve>();
        scale.enabled = false;
        var glow = Part("Glow", go.transform, null);
        var glow2 = Part("Glow2", glow.transform, null);
        glow.gameObject.SetActive(false);
        o.DragRef = Part("Drag", go.transform, "drag_marker");
        o.DragRef.gameObject.SetActive(false);
        var head = new GameObject("Head").transform;
        head.SetParent(go.transform, false);
        head.localPosition = new Vector3(0, 0.8f);
        o.Set("HeadRef", head);

        var touchGo = new GameObject("Touch") { layer = LayerTouch };
        touchGo.transform.SetParent(go.transform, false);
        touchGo.AddComponent<BoxCollider2D>();
        o.TouchRef = touchGo.AddComponent<ObstacleTouch>().Set("Target", go.transform).Set("ObstacleRef", o)
            .Set("SpriteGlow", glow).Set("SpriteGlow2", glow2).Set("ScaleCurve", scale)
            .Set("SndDrag", "ObstacleDrag").Set("SndDrop", "ObstacleDrop");

        var grey = new Gradient();
        grey.SetKeys(new[] { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.gray, 1) }, new[] { new GradientAlphaKey(1, 0) });
        var color = go.AddComponent<TweenColor>().Set("ColorGradient", grey).Set("SpriteRef", o.RenderRef);
        o.BumpRef = go.AddComponent<AnimBump>().Set("animRef", anim);
        o.DamagableRef = go.AddComponent<ObstacleDamagable>().Set("AnimRef", anim).Set("TouchRef", o.TouchRef)
            .Set("RandomSpriteRef", o.RandomSpriteRef).Set("ColliderRef", box).Set("ColorRef", color);
        // So that a shot reaches it.
        go.AddComponent<Targetable>().Set("DamagableRef", o.DamagableRef);

        Engine.Prefab(go);
        return o;
    }

    static SpriteRenderer Part(string name, Transform parent, string sprite)
    {
        var r = new GameObject(name).AddComponent<SpriteRenderer>();
        r.transform.SetParent(parent, false);
        r.sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
        return r;
    }
}

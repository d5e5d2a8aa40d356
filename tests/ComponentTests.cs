/*
 * Exercises UI and effect components assembled in code rather than loaded from a scene. Each test
 * starts the game, builds GameObjects and fills their fields by name through Set, then advances
 * time with Engine.Frame or Engine.Run and checks positions, sizes, sprites, animation times or
 * emit flags. Device.Do drives input by GameObject name, such as "click Back" or "key Escape", so
 * the names given to Ui decide what a click reaches. The last test loads a benchmark scene and
 * compares Trail emit flags from one frame to the next.
 */
using System.Collections.Generic;
using System.Linq;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Builds a GameObject with a RectTransform; SetParent with false keeps its local values, so it
    /// starts at the parent's origin, and a null parent leaves it at the root, as the button prefab
    /// needs.
    /// </summary>
    static RectTransform Ui(string name, Transform parent)
    {
        var rt = new GameObject(name).AddComponent<RectTransform>();
        if (parent != null)
        {
            rt.SetParent(parent, false);
        }
        return rt;
    }

    static Transform Canvas() => new GameObject("Canvas").AddComponent<Canvas>().transform;

    [Fact]
    public void WindowSlidesInAndOutAndItsSpawnedButtonsRaiseItsEvents()
    {
        TestGame.Start(Scenes.Comic);
        // Stretched anchors with a zero sizeDelta make the window fill the canvas, so its
        // localPosition.y can be compared against Screen.height.
        var wnd = Ui("Window", Canvas());
        wnd.anchorMin = Vector2.zero;
        wnd.anchorMax = Vector2.one;
        wnd.sizeDelta = Vector2.zero;
        var window = wnd.gameObject.AddComponent<UiWindow>().Set("rectRef", wnd)
            .Set("animRef", wnd.gameObject.AddComponent<Animator>()).Set("groupRef", wnd.gameObject.AddComponent<CanvasGroup>());
        Ui("Content", wnd);

        var prefab = Ui("Buttons", null);
        // One Back button fills both ButtonBack and ButtonEscape, so an Escape press is heard as
        // "Back".
        Button back = Ui("Back", prefab).gameObject.AddComponent<Button>();
        prefab.gameObject.AddComponent<UiWindowButtons>().Set("ButtonBack", back).Set("ButtonEscape", back)
            .Set("ButtonNext", Ui("Next", prefab).gameObject.AddComponent<Button>())
            .Set("ButtonRestart", Ui("Restart", prefab).gameObject.AddComponent<Button>());
        Engine.Prefab(prefab.gameObject);
        // The dictionary maps the key "buttons" to the prefab; setting switcher.Key below selects
        // it as the window's content.
        var contents = new PrefabDictionary().Set("entries", new List<PrefabDictionary.Entry> { new PrefabDictionary.Entry { Key = "buttons", Prefab = prefab.gameObject } });
        var switcher = wnd.gameObject.AddComponent<UiWindowContentSwitcher>().Set("windowRef", window).Set("contents", contents);
        // One frame lets the new components start before Key is set and the handlers are added.
        Engine.Frame();

        switcher.Key = "buttons";
        var heard = new List<string>();
        window.OnBackClicked += () => heard.Add("Back");
        window.OnNextClicked += () => heard.Add("Next");
        window.OnRestartClicked += () => heard.Add("Restart");
        window.OnInEnded += () => heard.Add("in");
        window.OnOutEnded += () => heard.Add("out");

        // In: from one screen height and a bit above to rest in half a second, not clickable meanwhile.
        window.AnimIn();
        // The slide starts above the screen: on a 720-pixel-high screen, y is 792.
        Assert.Equal(1.1f * Screen.height, wnd.localPosition.y, 2);
        // A click during the slide must raise nothing; the list still holds only "in" at the end.
        Device.Do("click Back");
        Engine.Run(0.4f);
        Assert.True(window.IsGoingIn);
        // After 0.4 of the 0.5 seconds the window is still moving: above its rest position but
        // below the top of the screen.
        Assert.InRange(wnd.localPosition.y, 1f, Screen.height);
        Engine.Run(0.1f);
        Assert.False(window.IsGoingIn);
        Assert.Equal(0f, wnd.localPosition.y, 2);
        Assert.Equal(new[] { "in" }, heard);

        Device.Do("click Back");
        Device.Do("click Next");
        Device.Do("click Restart");
        // Escape reaches the same Back button, so the list gets a second "Back" rather than a new
        // name.
        Device.Do("key Escape");
        Assert.Equal(new[] { "in", "Back", "Next", "Restart", "Back" }, heard);

        // Out: below the screen in a third of a second.
        window.AnimOut();
        // 0.35 seconds covers the third-of-a-second slide with a little margin.
        Engine.Run(0.35f);
        Assert.Equal(-1.1f * Screen.height, wnd.localPosition.y, 2);
        Assert.Equal("out", heard.Last());

        // Sent again while sliding, it slides to the end of the new slide; sent in while going out,
        // it hears Escape once in.
        window.AnimIn();
        Engine.Run(0.2f);
        // A second AnimIn, 0.2 seconds into the first, leaves the window still going in.
        window.AnimIn();
        Assert.True(window.IsGoingIn);
        Engine.Run(0.5f);
        window.AnimOut();
        Engine.Run(0.1f);
        window.AnimOut();
        Assert.True(window.IsGoingOut);
        // AnimIn sent while the window is going out turns it back, so half a second later it is in
        // and hears Escape.
        window.AnimIn();
        Engine.Run(0.5f);
        Device.Do("key Escape");
        Assert.Equal("Back", heard.Last());
    }

    [Fact]
    public void LayoutHelpersDriveTheirRectSizes()
    {
        TestGame.Start(Scenes.Comic);
        GameplayScene.MainCamera();
        var canvas = Canvas();
        var left = Ui("Left", canvas);
        var right = Ui("Right", canvas);
        // Right is 200 by 100; left keeps the default RectTransform size of 100, which puts its
        // right edge at 50.
        right.sizeDelta = new Vector2(200, 100);
        var fit = Ui("Fit", canvas);
        fit.gameObject.AddComponent<UiFitBetween>().Set("ControlLeft", left).Set("ControlRight", right)
            .Set("MarginLeftPx", 10f).Set("MarginLeftRelative", 0.1f).Set("MarginRightPx", 10f).Set("MarginRightRelative", 0.05f);
        var max = Ui("Max", canvas);
        max.gameObject.AddComponent<UiMaxSize>().Set("DefaultSize", 300f).Set("MaxSize", 400f);
        var inset = Ui("Inset", canvas);
        // With X at 20 the sizeDelta becomes -40: twice X, negated, as an inset on both sides.
        inset.gameObject.AddComponent<UiSetSizeDelta>().Set("X", 20f);
        Engine.Frame();

        // Left edge: left's right edge 50 + 10 % of its width + 10; right edge: right's left edge -100 - 5 % of 200 - 10.
        Assert.Equal(70f, fit.offsetMin.x, 3);
        Assert.Equal(-120f, fit.offsetMax.x, 3);
        // A 16:9 screen keeps the default width.
        Assert.Equal(300f, max.sizeDelta.x, 3);
        Assert.Equal(-40f, inset.sizeDelta.x);
    }

    [Fact]
    public void RandomizersPickWithinTheirRanges()
    {
        TestGame.Start(Scenes.Comic);
        var sprites = new[] { new Sprite { name = "a" }, new Sprite { name = "b" }, new Sprite { name = "c" } };
        var images = new List<Image>();
        var sized = new List<Transform>();
        // Thirty objects make it likely that every one of the three sprites appears and that more
        // than 20 distinct scales turn up.
        for (int i = 0; i < 30; i++)
        {
            var go = new GameObject("R" + i);
            // The starting scale of 2 is the centre of the checked range: each scale must stay
            // within 1.5 to 2.5, with x equal to y.
            go.transform.localScale = Vector3.one * 2;
            images.Add(go.AddComponent<Image>());
            go.AddComponent<RandomImage>().Set("ImageRef", images[i]).Set("Sprites", sprites);
            go.AddComponent<RandomSize>();
            sized.Add(go.transform);
        }
        Engine.Frame();

        Assert.All(images, im => Assert.Contains(im.sprite, sprites));
        // The randomizer sets overrideSprite to the same sprite as sprite.
        Assert.All(images, im => Assert.Same(im.sprite, im.overrideSprite));
        Assert.Equal(3, images.Select(im => im.sprite).Distinct().Count());
        Assert.All(sized, t => Assert.InRange(t.localScale.x, 1.5f, 2.5f));
        Assert.All(sized, t => Assert.Equal(t.localScale.x, t.localScale.y));
        Assert.True(sized.Select(t => t.localScale.x).Distinct().Count() > 20);
    }

    [Fact]
    public void RandomizedAnimReplaysAfterItsDelayAndOnAClick()
    {
        TestGame.Start(Scenes.Comic);
        var go = Ui("Anim", Canvas()).gameObject;
        var anim = go.AddComponent<Animator>();
        // Starts idle, then plays after a random delay of 1.5 to 2 seconds.
        go.AddComponent<RandomizedAnim>().Set("animRef", anim).Set("StartsIdle", true).Set("delayMin", 1.5f).Set("delayMax", 2f);
        // Not played yet, the time runs on from the start; played, it starts again from 0.
        Engine.Run(1.45f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.4f);
        // At 2.05 seconds even the longest delay has passed, so the animation has restarted and
        // has run for at most 0.55 seconds.
        Engine.Run(0.6f);
        Assert.InRange(anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 0f, 0.6f);
        // While it plays a click does not restart it; once played through, a click replays it at once.
        Engine.Run(0.3f);
        Device.Do("click Anim");
        Assert.InRange(anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.3f, 0.9f);
        Engine.Run(0.7f);
        // After 0.7 more seconds it has played through, so this click restarts it at once, near
        // time 0.
        Device.Do("click Anim");
        Assert.InRange(anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 0f, 0.05f);
    }

    [Fact]
    public void BenchmarkTrailTogglesOneTrailAFrame()
    {
        TestGame.Start("TrailBenchmark");
        var trails = Object.FindObjectsOfType<Trail>();
        Engine.Frame();
        // The state after the first frame is the baseline for the final check.
        bool[] before = trails.Select(t => t.Emit).ToArray();
        for (int f = 0; f < 3; f++)
        {
            bool[] was = trails.Select(t => t.Emit).ToArray();
            Engine.Frame();
            // Exactly one trail differs from the previous frame.
            Assert.Equal(1, trails.Count(t => t.Emit != was[System.Array.IndexOf(trails, t)]));
        }
        // Each trail ends opposite to its state before the loop.
        Assert.All(trails, t => Assert.NotEqual(before[System.Array.IndexOf(trails, t)], t.Emit));
    }
}

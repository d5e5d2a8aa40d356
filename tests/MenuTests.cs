/*
 * Walks the menu through TestGame.Do scripts of waits, clicks, slides and drags, then reads the
 * shown elements through Line and Printed. The checks cover ScreenMgrMenu's stack of screens,
 * button states shown as "button" or "button(off)", saved and reloaded profile values in Active,
 * and service settings. OpenMap restarts the menu with the save kept, so profile changes saved
 * before it show on the map.
 */
using static TestGame;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelnoRio;
using Xunit;

public class MenuTests
{
    static ScreenMgrMenu Mgr => GlobalBehaviour<ScreenMgrMenu>.Instance;

    static void OpenMap()
    {
        TestGame.Start(Scenes.Menu, true);
        // Each "wait 1" gives a screen time to finish sliding before the next click.
        Do("wait 1", "click Next", "wait 1");
    }

    [Fact]
    public void TitleNextOpensTheMapWithOnlyLevelOneOpen()
    {
        TestGame.Start(Scenes.Menu);
        Do("wait 1");
        Assert.EndsWith("Next [button] button", Line("Next"));
        Do("click Next", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrLevelSelect));
        Assert.False(Mgr.ScrTitle.gameObject.activeSelf);
        Assert.EndsWith("Level1 [button] button", Line("Level1"));
        // Only level 1 is open: Level2's button is off, and Level1 has a glow.
        Assert.EndsWith("Level2 [button] button(off)", Line("Level2"));
        Assert.NotNull(Line("Level1/Glow"));
    }

    [Fact]
    public void UnlockedDotLoadsItsLevelAndLockedDotNothing()
    {
        TestGame.Start(Scenes.Menu);
        // LevelUnlocked 1 opens the second dot; Level3 stays locked.
        Active.LevelUnlocked.Value = 1;
        Active.Save();
        OpenMap();
        Do("click Level3", "wait 0.1");
        // The locked dot neither leaves the menu nor creates scene arguments.
        Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
        Assert.False(GameplaySceneArgs.Exists);
        Do("click Level2");
        Assert.Equal(Scenes.Gameplay, SceneManager.GetActiveScene().name);
        GameplaySceneArgs args = GameplaySceneArgs.Get();
        // Level numbers in the arguments start at 0, so the second dot loads level 1.
        Assert.Equal(1, args.Level);
        Assert.False(args.Endless);
        Assert.Equal(0, args.ProfileId);
        // Destroyed so the arguments do not carry over into later tests.
        GameplaySceneArgs.DestroyInstance();
    }

    [Fact]
    public void ServicesButtonDisconnectsAndReconnectsAndTheChoiceIsKept()
    {
        TestGame.Start(Scenes.Menu);
        Do("wait 1", "click Next", "wait 1", "click Settings", "wait 1");
        Assert.EndsWith("Achievements [button] button", Line("Achievements"));
        Assert.Null(Line("ServicesOff"));
        // Each click toggles the services: off greys out Achievements and shows ServicesOff, and
        // the next click restores both.
        Do("click Services");
        Assert.True(PrivevioGameServices.Disabled);
        Assert.EndsWith("Achievements [button] button(off)", Line("Achievements"));
        Assert.NotNull(Line("ServicesOff"));
        Do("click Services");
        Assert.EndsWith("Achievements [button] button", Line("Achievements"));
        Assert.Null(Line("ServicesOff"));
        // The third click leaves the services off, and that choice is saved before the restart.
        Do("click Services");
        GlobalBehaviour<SettingsLoader>.Instance.Save();
        PrivevioGameServices.Disabled = false;
        TestGame.Start(Scenes.Menu, true);
        Do("wait 0.1");
        // The static flag is cleared, so staying disconnected here comes from the saved settings.
        Assert.False(GlobalBehaviour<PrivevioServices>.Instance.GameServicesRef.IsConnected);
        PrivevioGameServices.Disabled = false;
    }

    [Fact]
    public void ExitQuestionCancelsToTheTitleAndOkSavesAndQuits()
    {
        TestGame.Start(Scenes.Menu);
        Do("wait 1", "click Exit", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrAreYouSure));
        // The question replaces the title rather than stacking on it: one screen is open.
        Assert.Equal(1, Mgr.OpenedCount);
        Do("click Cancel", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrTitle));
        Assert.Equal(1, Mgr.OpenedCount);
        Do("click Exit", "wait 1");
        Active.Gold.Value = 42;
        // Device.Do returns false here because Ok quits; the gold set while the question was open
        // is saved and found after the restart.
        Assert.False(Device.Do("click Ok"));
        TestGame.Start(Scenes.Menu, true);
        Assert.Equal(42, Active.Gold.Value);
    }

    [Fact]
    public void DebugSliderSetsLevelAndSpellsAndSlotsSaveLoadAndReset()
    {
        TestGame.Start(Scenes.Menu);
        Active.TutMine.Value = Active.TutOpenShop.Value = Active.TutOpenDefense.Value = true;
        GlobalBehaviour<ProfileLoader>.Instance.Save();
        OpenMap();
        // Sliding LevelUnlocked to 10 also opens the first two spells and fills the bar to 10 of
        // 20.
        Do("click Debug", "wait 1", "slide LevelUnlocked 10");
        Assert.Equal(10, Active.LevelUnlocked.Value);
        Assert.Equal(new[] { true, true, false }, Active.SpellsUnlocked.Select(s => s.Value));
        Assert.EndsWith("bar=10/20", Line("Bar"));
        // The fog now starts between the dots of level 11 (open) and level 12.
        Dots dots = Mgr.ScrLevelSelect.GetButton(0).GetComponentInParent<Dots>();
        float fog = Mgr.ScrLevelSelect.transform.Find("Scroll/Content/Fog").GetComponent<RectTransform>().anchorMin.y * 2720;
        Assert.InRange(fog, dots.GetDotPosPx(10).y, dots.GetDotPosPx(11).y);

        // Save1 copies the profile into slot 1 and Reset0 clears the active profile; Load1 brings
        // back 10, and Reset1 clears only slot 1.
        Do("click Save1", "click Reset0");
        Assert.Equal(0, Active.LevelUnlocked.Value);
        Do("wait 1", "click Next", "wait 1", "click Debug", "wait 1", "click Load1");
        Assert.Equal(10, Active.LevelUnlocked.Value);
        Do("wait 1", "click Next", "wait 1", "click Debug", "wait 1", "click Reset1");
        Profile slot1 = new Profile(1);
        slot1.Load();
        Assert.Equal(0, slot1.LevelUnlocked.Value);
        Assert.Equal(10, Active.LevelUnlocked.Value);
    }

    [Fact]
    public void PushClosesTheScreenBelowUnlessPopupAndPopReopensIt()
    {
        TestGame.Start(Scenes.Menu);
        Engine.Frame();
        var events = new List<string>();
        Mgr.OnScreenOpened += s => events.Add("+" + s.name);
        Mgr.OnScreenClosed += s => events.Add("-" + s.name);
        Mgr.Push(Mgr.ScrLevelSelect);
        // Settings opens over the map without closing it, while pushing the map closed the title.
        Mgr.Push(Mgr.ScrSettings);
        Engine.Run(1);
        Assert.Same(Mgr.ScrSettings, Mgr.GetTop());
        Assert.Equal(3, Mgr.OpenedCount);
        Assert.False(Mgr.ScrTitle.gameObject.activeSelf);
        Assert.True(Mgr.ScrLevelSelect.gameObject.activeSelf);
        Mgr.Pop();
        Mgr.Pop();
        Engine.Run(1);
        Assert.True(Mgr.IsOnTop(Mgr.ScrTitle));
        Assert.False(Mgr.ScrLevelSelect.gameObject.activeSelf);
        Assert.False(Mgr.ScrSettings.gameObject.activeSelf);
        // Only the map and settings report opening and closing; the title does not.
        Assert.Equal(new[] { "+Map", "+Settings", "-Settings", "-Map" }, events);

        // Opened again while it still fades out, the map stays.
        Mgr.Push(Mgr.ScrLevelSelect);
        Mgr.Push(Mgr.ScrDebug);
        Mgr.Pop();
        Engine.Run(1);
        Assert.True(Mgr.ScrLevelSelect.gameObject.activeSelf);
        Assert.False(Mgr.ScrDebug.gameObject.activeSelf);
    }

    [Fact]
    public void OpenMapStartsOnTheMapOverTheClosedTitle()
    {
        // The static flag is cleared after start-up so that other tests start on the title.
        PrivevioLoader.OpenMap = true;
        TestGame.Start(Scenes.Menu);
        Do("wait 1");
        PrivevioLoader.OpenMap = false;
        Assert.True(Mgr.IsOnTop(Mgr.ScrLevelSelect));
        Assert.False(Mgr.ScrTitle.gameObject.activeSelf);
        Do("click Back", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrTitle));
        // After Back from the map the title rests with its window anchored at 0.5.
        Assert.Equal(0.5f, Mgr.ScrTitle.WindowRef.GetComponent<RectTransform>().anchorMin.y);
    }

    [Fact]
    public void FingerDragScrollsTheMapWithinItsBounds()
    {
        TestGame.Start(Scenes.Menu);
        // The map opens at its bottom, on level 1.
        LevelMgr.LevelLastPlayed = -1;
        // Dragging the finger 300 pixels up moves the content to 1700.
        Do("wait 1", "click Next", "wait 2", "down 0 300 500", "move 0 300 200");
        Assert.Equal(1700, MenuScene.MapContent.anchoredPosition.y, 1);
        // Dragging 700 pixels back would go past 2000, but the content stops there.
        Do("move 0 300 900", "up 0");
        Assert.Equal(2000, MenuScene.MapContent.anchoredPosition.y, 1);
    }

    [Fact]
    public void OverlaysFollowTheTopScreen()
    {
        string[] all = { "Back", "Gold", "Shop", "Defense", "Settings", "Comic", "Notify", "Stars", "Debug" };
        TestGame.Start(Scenes.Menu);
        Do("wait 1");
        Assert.DoesNotContain(all, o => Line("Overlays/" + o) != null);
        Do("click Next", "wait 1");
        // No mine is open, so the bell stays hidden.
        Assert.Equal(all.Where(o => o != "Notify"), all.Where(o => Line("Overlays/" + o) != null));
        Assert.EndsWith("Count \"0/20\"", Line("Stars/Count"));
        Assert.EndsWith("Shop [button] button(off)", Line("Overlays/Shop"));
        Do("click Settings", "wait 1");
        Assert.DoesNotContain(all, o => Line("Overlays/" + o) != null);
        Do("click Close", "wait 1", "click Debug", "wait 1");
        // The debug screen keeps only the Back overlay.
        Assert.Equal(new[] { "Back" }, all.Where(o => Line("Overlays/" + o) != null));
    }

    [Fact]
    public void TheMapsCritterPlaysItsSoundWhenTapped()
    {
        TestGame.Start(Scenes.Menu);
        Do("wait 1", "click Next", "wait 1.5");
        // Printed returns what the command logs, including the sound played.
        Assert.Contains("Sound play: Critter", Printed("click Critter"));
    }
}

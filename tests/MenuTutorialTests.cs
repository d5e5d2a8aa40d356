/*
 * Drives the menu scene through the map's tutorial steps for the reward, the shop, the defense
 * screen and the mine, using device commands. It checks which screen is on top, where the tutorial
 * arrow points and which profile flags are set. Each test builds its profile through Start, whose
 * setup runs before the title is left, so the map reads the changed profile. Mgr and Context look
 * up the menu screen manager and the tutorial context on every read, so they follow the scene each
 * test reloads.
 */
using static TestGame;
using UnityEngine;
using Xunit;

public class MenuTutorialTests
{
    static ScreenMgrMenu Mgr => GlobalBehaviour<ScreenMgrMenu>.Instance;
    static TutorialContext Context => Mgr.ScrTutorial.Get<TutorialContext>("ContextRef");

    // A fresh profile that the setup changes before the title's next opens the map.
    static Profile Start(System.Action<Profile> setup)
    {
        TestGame.Start(Scenes.Menu);
        Profile p = GlobalBehaviour<ProfileLoader>.Instance.Active;
        setup(p);
        Do("wait 1", "click Next", "wait 2");
        return p;
    }

    /// <summary>
    /// Only the x coordinate is compared, to three decimals, and the arrow must be active in the
    /// whole hierarchy, not just on its own object.
    /// </summary>
    static void AssertArrowAt(Transform target)
    {
        Assert.True(Context.ArrowRef.gameObject.activeInHierarchy);
        Assert.Equal(target.position.x, Context.ArrowRef.transform.position.x, 3);
    }

    [Fact]
    public void RewardStepPointsAtTheDotAndEndsWhenTheRewardCloses()
    {
        // Level 1 is unlocked and index 0 holds a 50-gold reward, which makes the reward step the
        // first one on the map.
        Profile p = Start(q => { q.LevelUnlocked.Value = 1; q.SetReward(0, new LevelReward(50, -1)); });
        Assert.True(Mgr.IsOnTop(Mgr.ScrTutorial));
        Assert.NotNull(Line("Tutorial/Root/Level1"));
        Assert.EndsWith("\"to collect your first reward\"", Line("Tutorial/LabelBottom"));
        AssertArrowAt(Mgr.ScrLevelSelect.GetButton(0).transform);
        Do("click Level1", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrReward));
        // Once the reward screen opens, the arrow's own object is off, but the step is not marked
        // done until the reward screen closes.
        Assert.False(Context.ArrowRef.gameObject.activeSelf);
        Assert.False(p.TutGetReward.Value);
        Do("key Escape", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrLevelSelect));
        Assert.True(p.TutGetReward.Value);
        Assert.NotNull(Line("Dots/Level1"));
    }

    [Fact]
    public void EarlyClickOnTheRewardDotWaitsForTheStep()
    {
        TestGame.Start(Scenes.Menu);
        Active.LevelUnlocked.Value = 1;
        Active.SetReward(0, new LevelReward(50, -1));
        // The level is clicked only 0.1 s after Next, before the step is up, and the click is
        // dropped: no reward opens and the tutorial stays on top.
        Do("wait 1", "click Next", "wait 0.1", "click Level1", "wait 1");
        Assert.False(Mgr.IsOpened(Mgr.ScrReward));
        Assert.True(Mgr.IsOnTop(Mgr.ScrTutorial));
    }

    [Fact]
    public void ShopStepPaysOnTheFirstShopOpenAndEndsWhenTheShopCloses()
    {
        // An unlocked Fireball brings the shop step; the Defense overlay stays hidden while this
        // step runs.
        Profile p = Start(q => q.SpellsUnlocked[SpellBook.FireballId].Value = true);
        Assert.EndsWith("\"Tap to buy or upgrade your spells\"", Line("Tutorial/Label"));
        Assert.NotNull(Line("Tutorial/Root/Shop"));
        Assert.Null(Line("Overlays/Defense"));
        AssertArrowAt(Context.ArrowShopRef);
        Do("click Shop", "wait 1");
        // The fresh profile starts with no gold, so the 100 here is the step's payment on the
        // first shop open.
        Assert.Equal(100, p.Gold.Value);
        Do("click Close", "wait 0.1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrLevelSelect));
        Assert.True(p.TutOpenShop.Value);
        Assert.NotNull(Line("Overlays/Shop"));
        // The defense step follows; the shop pays no more.
        Do("wait 1");
        Assert.NotNull(Line("Tutorial/Root/Defense"));
        // A second shop visit, made while the defense step is up, leaves gold at 100.
        Do("click Shop", "wait 1", "click Close", "wait 1");
        Assert.Equal(100, p.Gold.Value);
    }

    [Fact]
    public void DefenseStepEndsWhenTheDefenseScreenCloses()
    {
        // TutOpenShop is set in advance, so the shop step is skipped and the defense step comes
        // first.
        Profile p = Start(q => { q.SpellsUnlocked[SpellBook.FireballId].Value = true; q.TutOpenShop.Value = true; });
        Assert.EndsWith("\"Tap to upgrade your defenses\"", Line("Tutorial/Label"));
        AssertArrowAt(Context.ArrowDefenseRef);
        Do("click Defense", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrDefense));
        Assert.False(p.TutOpenDefense.Value);
        Do("click Close", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrLevelSelect));
        Assert.True(p.TutOpenDefense.Value);
        Assert.NotNull(Line("Overlays/Defense"));
    }

    [Fact]
    public void MineStepPaysItsPrizeOnTheClickAndOneGoldWhenRunAgain()
    {
        // Two unlocked levels bring the mine step, whose label offers 100 gold.
        Profile p = Start(q => q.LevelUnlocked.Value = 2);
        Assert.EndsWith("\"100\"", Line("Tutorial/Root/Mine1/Gold"));
        Assert.NotNull(Line("Overlays/Gold"));
        AssertArrowAt(GlobalBehaviour<CollectGoldMgr>.Instance.GetMineButton(0).transform);
        Do("click Mine1", "wait 1");
        Assert.Equal(100, p.Gold.Value);
        Assert.True(p.TutMine.Value);
        Assert.False(Mgr.IsOpened(Mgr.ScrTutorial));
        Assert.NotNull(Line("Content/Mine1"));

        // A new TutMine's WaitForShow, run by hand after TutMine is set, shows the step again, now
        // with a prize of 1, so the click takes gold from 100 to 101.
        Mgr.StartCoroutine(new TutMine().WaitForShow());
        Do("wait 1");
        Assert.EndsWith("\"1\"", Line("Tutorial/Root/Mine1/Gold"));
        Do("click Mine1", "wait 1");
        Assert.Equal(101, p.Gold.Value);
    }
}

/*
 * Runs the menu map over profiles with won levels that hold rewards, and checks claiming a reward,
 * repeating it through an ad, spell rewards and gold mines. Start wipes the save, unlocks the
 * given number of levels, puts a 50-gold reward on each won index and leaves the title for the
 * map. Checks read the active profile and the screen lines returned by Line.
 */
using static TestGame;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RewardTests
{
    static ScreenMgrMenu Mgr => GlobalBehaviour<ScreenMgrMenu>.Instance;

    // A fresh profile with levels up to that index won, each holding a reward of 50 gold.
    static Profile Start(int won)
    {
        TestGame.Start(Scenes.Menu);
        Profile p = GlobalBehaviour<ProfileLoader>.Instance.Active;
        p.LevelUnlocked.Value = won;
        for (int i = 0; i < won; i++)
        {
            p.SetReward(i, new LevelReward(50, -1));
        }
        Do("wait 1", "click Next", "wait 1");
        return p;
    }

    [Fact]
    public void RewardIsClaimedOnceFromTheMap()
    {
        Profile p = Start(1);
        Assert.NotNull(Line("Level1/Reward"));
        // A click clears the reward and its map mark at once, but the gold counts up later: 0
        // after 1 s, 50 after 2.5 s.
        Do("click Level1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrReward));
        Assert.False(p.HasReward(0));
        Assert.Null(Line("Level1/Reward"));
        Do("wait 1");
        Assert.EndsWith("\"50\"", Line("RewardGold"));
        Assert.Equal(0, p.Gold.Value);
        Do("wait 1.5");
        Assert.Equal(50, p.Gold.Value);
        Assert.EndsWith("\"50\"", Line("Gold/Amount"));
        Do("key Escape", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrLevelSelect));
        // Restarting with keepSave true loads the profile from the save, which shows the claim and
        // the gold were written there.
        TestGame.Start(Scenes.Menu, true);
        Assert.False(GlobalBehaviour<ProfileLoader>.Instance.Active.HasReward(0));
        Assert.Equal(50, GlobalBehaviour<ProfileLoader>.Instance.Active.Gold.Value);
    }

    [Fact]
    public void FinishedAdGrantsTheRewardAgainSkippedOrFailedDoesNot()
    {
        Profile p = Start(4);
        // Returns the gold gained from opening that level's reward and watching its ad with a
        // forced result; Finished gives 50 + 50 = 100, while Skipped and Failed give only the 50.
        int Watch(int level, ShowResult result)
        {
            int gold = p.Gold.Value;
            Do("click Level" + level, "wait 1");
            Advertisement.NextResult = result;
            Do("click RewardAd", "wait 4");
            Assert.False(Mgr.IsOpened(Mgr.ScrRewardAd));
            Do("key Escape", "wait 1");
            return p.Gold.Value - gold;
        }
        Assert.Equal(100, Watch(1, ShowResult.Finished));
        Assert.Equal(50, Watch(2, ShowResult.Skipped));
        Assert.Equal(50, Watch(3, ShowResult.Failed));
        // With ShouldShowMoreGames set, a Failed ad still gives 100; the static flag is cleared in
        // finally so the next test starts without it.
        PrivevioMoreGamesOpener.ShouldShowMoreGames = true;
        try
        {
            Assert.Equal(100, Watch(4, ShowResult.Failed));
        }
        finally
        {
            PrivevioMoreGamesOpener.ShouldShowMoreGames = false;
        }
    }

    [Fact]
    public void SpellRewardAddsChargesUpToTheCap()
    {
        // Level 4's data names the Fireball as its spell reward.
        Profile p = Start(4);
        p.SpellsUnlocked[SpellBook.FireballId].Value = true;
        // Eight charges plus the reward's charges would pass the level-0 cap, so the count stops
        // at CalcMaxCharges(0).
        p.SpellCharges[SpellBook.FireballId].Value = 8;
        Do("click Level4");
        Assert.Equal(SpellBook.CalcMaxCharges(0), p.SpellCharges[SpellBook.FireballId].Value);
        Assert.NotNull(Line("Reward/Window/Spell"));
    }

    [Fact]
    public void UnlockedMineGathersGoldThatAClickCollects()
    {
        Profile p = Start(2);
        // Two won levels unlock only the first mine, and the second one is not shown.
        Assert.True(p.GoldMineUnlocked[0].Value);
        Assert.False(p.GoldMineUnlocked[1].Value);
        Assert.Null(Line("Mine2"));
        Do("wait 30");
        // Thirty seconds gather 5 gold, and a click moves all of it into the profile.
        Assert.Equal(5, GlobalBehaviour<CollectGoldMgr>.Instance.GetMine(0).AccumulatedGold);
        Assert.EndsWith("\"5\"", Line("Mine1/Gold"));
        Do("click Mine1");
        Assert.Equal(5, p.Gold.Value);
        Assert.Equal(0, GlobalBehaviour<CollectGoldMgr>.Instance.GetMine(0).AccumulatedGold);
    }

    [Fact]
    public void MineGoldGatheredBeforeALevelIsKeptAndGrownAfterIt()
    {
        Start(2);
        // The mine holds 5 gold from 30 s on the map, then the player plays level 3 for 33 s and
        // returns through the completed screen; the total of 10 shows the 5 were kept and grew
        // afterward.
        Do("wait 30", "click Level3", "wait 33");
        ((ScreenCompleted)GlobalBehaviour<ScreenMgrGame>.Instance.ScrCompleted).BackClicked();
        Do("wait 1");
        PrivevioLoader.OpenMap = false;
        Assert.Equal(10, GlobalBehaviour<CollectGoldMgr>.Instance.GetMine(0).AccumulatedGold);
    }
}

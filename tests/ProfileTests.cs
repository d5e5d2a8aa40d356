using UnityEngine;
using Xunit;
using ESkill = SkillsData.ESkill;

public class ProfileTests
{
    [Fact]
    public void SavedProfileIsReadBackAfterTheStoreIsReloaded()
    {
        TestGame.Start(Scenes.Comic);
        var p = new Profile(1);
        p.Load();
        Assert.Equal(0, p.LevelUnlocked.Value);
        Assert.False(p.AnySpellUnlocked);

        p.LevelUnlocked.Value = 4;
        p.Gold.Value = 250;
        p.SpellsUnlocked[SpellBook.LightningId].Value = true;
        p.SpellLevels[SpellBook.BlizzardId].Value = 3;
        p.GoldMineUnlocked[1].Value = true;
        p.TutMine.Value = true;
        p.SetReward(3, new LevelReward(50, 2));
        p.SetReward(5, new LevelReward(10, -1));
        p.Save();
        p.SetReward(5, null);
        p.Save();

        TestGame.Start(Scenes.Comic, keepSave: true);
        var q = new Profile(1);
        q.Load();
        Assert.Equal(4, q.LevelUnlocked.Value);
        Assert.Equal(250, q.Gold.Value);
        Assert.True(q.SpellsUnlocked[SpellBook.LightningId].Value);
        Assert.True(q.AnySpellUnlocked);
        Assert.Equal(3, q.SpellLevels[SpellBook.BlizzardId].Value);
        Assert.True(q.GoldMineUnlocked[1].Value);
        Assert.True(q.TutMine.Value);
        Assert.False(q.TutDrag.Value);
        Assert.Equal(50, q.GetReward(3).Gold);
        Assert.Equal(2, q.GetReward(3).TrophyId);
        Assert.False(q.HasReward(5));
    }

    [Fact]
    public void RemovingSlotOneKeepsSlotZero()
    {
        TestGame.Start(Scenes.Comic);
        for (int id = 0; id < 2; id++)
        {
            var p = new Profile(id);
            p.Gold.Value = 100 + id;
            p.Save();
        }
        RSManager.RemoveAllWithoutChecking("Profile1*");

        TestGame.Start(Scenes.Comic, keepSave: true);
        var zero = new Profile(0);
        zero.Load();
        var one = new Profile(1);
        one.Load();
        Assert.Equal(100, zero.Gold.Value);
        Assert.Equal(0, one.Gold.Value);
        Assert.False(RSManager.HasKey("Profile1.Gold"));
    }

    [Fact]
    public void SkillValuesAndCostsGoByLevelUpToTheTop()
    {
        var data = ScriptableObject.CreateInstance<SkillsData>();
        int n = (int)ESkill.COUNT * SpellBook.LvlMax;
        data.Values = new float[n];
        data.Costs = new int[n];
        data.ChargeCosts = new int[SpellBook.Count * SpellBook.LvlMax];
        for (int i = 0; i < n; i++)
        {
            data.Values[i] = i;
            data.Costs[i] = 10 * i;
        }
        for (int i = 0; i < data.ChargeCosts.Length; i++)
        {
            data.ChargeCosts[i] = 100 + i;
        }

        int row = (int)ESkill.SpellLightningStat * SpellBook.LvlMax;
        Assert.Equal(ESkill.SpellLightningStat, SkillsData.GetSpellStatId(SpellBook.LightningId));
        Assert.Equal(ESkill.AttackBlizzardCrit, SkillsData.GetAttackCritId(SpellBook.BlizzardId));
        Assert.Equal(row + 2, data.GetValue(ESkill.SpellLightningStat, 2));
        Assert.Equal(row + 3, data.GetValueNext(ESkill.SpellLightningStat, 2));
        // At the top level the next value is the same one.
        Assert.Equal(row + SkillsData.MaxSkillLevel, data.GetValueNext(ESkill.SpellLightningStat, SkillsData.MaxSkillLevel));
        Assert.Equal(10 * (row + 1), data.GetCost(ESkill.SpellLightningStat, 1));
        Assert.Equal(100 + SpellBook.LvlMax * SpellBook.BlizzardId + 2, data.GetCostCharge(SpellBook.BlizzardId, 2));
    }

    [Fact]
    public void UpgradeNumbersAndPercentsAreFormatted()
    {
        Assert.Equal("+5", SkillsData.FormatUpgradeNum(5));
        Assert.Equal("+2.5", SkillsData.FormatUpgradeNum(2.5f));
        Assert.Equal("-1", SkillsData.FormatUpgradeNum(-1));
        Assert.Equal("0", SkillsData.FormatUpgradeNum(0));
        Assert.Equal("+3%", SkillsData.FormatUpgradeNum(0.03f, true));
        Assert.Equal("12.5%", SkillsData.FormatPercent(0.125f));
    }

    [Fact]
    public void SpellsUnlockAtTheirTutorialLevelsAndChargesGrowPerLevel()
    {
        TestGame.Start(Scenes.Comic);
        MapData map = Resources.Load<MapData>("MapData");
        Assert.True(map.HigherThanFireball(1));
        Assert.False(map.HigherThanFireball(2));
        Assert.True(map.HigherThanLightning(8));
        Assert.False(map.HigherThanLightning(9));
        Assert.True(map.HigherThanBlizzard(18));
        Assert.False(map.HigherThanBlizzard(19));

        Assert.Equal(10, SpellBook.CalcMaxCharges(0));
        Assert.Equal(10 + 2 * SpellBook.BonusChargesPerLevel, SpellBook.CalcMaxCharges(2));
    }
}

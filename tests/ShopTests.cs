/*
 * Opens the shop from the menu map and checks buying charges, the gold screen on too little gold,
 * spell, attack and skill upgrades, charge and level caps, and locked slots. OpenShop wipes the
 * save, gives the profile gold and the Fireball, and marks the mine, shop and defense tutorial
 * steps done so none of them opens over the shop. It then applies setup and goes from the title to
 * the map and into the shop. Printed captures what the game writes to the console during a set of
 * commands, which the tests use to count SpellLevelUp reports and to find the ShopError sound.
 */
using static TestGame;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static ScreenMgrMenu Mgr => GlobalBehaviour<ScreenMgrMenu>.Instance;

    // The map over a fresh profile holding that gold and the Fireball (and what setup adds), then the shop.
    static Profile OpenShop(int gold, System.Action<Profile> setup = null)
    {
        TestGame.Start(Scenes.Menu);
        Profile p = GlobalBehaviour<ProfileLoader>.Instance.Active;
        p.Gold.Value = gold;
        p.SpellsUnlocked[SpellBook.FireballId].Value = true;
        // The chained assignment sets all three tutorial flags to true.
        p.TutMine.Value = p.TutOpenShop.Value = p.TutOpenDefense.Value = true;
        // setup is optional; it runs after the defaults, so it can override them.
        setup?.Invoke(p);
        Do("wait 1", "click Next", "wait 1", "click Shop", "wait 1");
        return p;
    }

    [Fact]
    public void BuyingAChargeTakesItsPriceAndTheSlotFollows()
    {
        Profile p = OpenShop(25);
        // A new Fireball slot shows 0 charges of a cap of 10.
        Assert.EndsWith("\"0 / 10\"", Line("SlotFireball/Charges"));
        Do("click BuyFireball");
        // One charge costs 10, so 25 gold leaves 15; the slot and the gold label update at once.
        Assert.Equal(15, p.Gold.Value);
        Assert.Equal(1, p.SpellCharges[SpellBook.FireballId].Value);
        Assert.EndsWith("\"1 / 10\"", Line("SlotFireball/Charges"));
        Assert.EndsWith("\"15\"", Line("Gold/Amount"));
    }

    [Fact]
    public void TooLittleGoldOpensTheGoldScreenAndChangesNothing()
    {
        // Five gold is below the 10 a charge costs, so the purchase opens the gold screen and
        // neither gold nor charges change.
        Profile p = OpenShop(5);
        Do("click BuyFireball", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrShop.ScrGold));
        Assert.Equal(5, p.Gold.Value);
        Assert.Equal(0, p.SpellCharges[SpellBook.FireballId].Value);
        Assert.NotNull(Line("BuyGoldSmall"));
        Do("click Back", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrShop));
    }

    [Fact]
    public void UpgradingASpellRaisesItsLevelAddsChargesAndTakesThePrice()
    {
        Profile p = OpenShop(500);
        Do("click UpgradeFireball", "wait 1");
        Assert.True(Mgr.IsOnTop(Mgr.ScrConfirmSpell));
        // The first Fireball upgrade costs 200, so 500 gold leaves 300 after buying it.
        Assert.EndsWith("\"200\"", Line("ConfirmSpell/Window/Price"));
        // The level-up is reported once, and opening the shop again reports none.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Printed("click BuySpell", "wait 1"), "SpellLevelUp"));
        Assert.Equal(1, p.SpellLevels[SpellBook.FireballId].Value);
        Assert.Equal(SpellBook.BonusChargesPerLevel, p.SpellCharges[SpellBook.FireballId].Value);
        Assert.Equal(300, p.Gold.Value);
        Assert.True(Mgr.IsOnTop(Mgr.ScrShop));
        // At level 1 the slot shows 3 charges of a cap of 13; the charges equal
        // BonusChargesPerLevel, added to the empty slot.
        Assert.EndsWith("\"3 / 13\"", Line("SlotFireball/Charges"));
        // Closing the shop and opening it again prints no further level-up.
        Assert.DoesNotContain("SpellLevelUp", Printed("click Close", "wait 1", "click Shop", "wait 1"));
    }

    [Fact]
    public void UpgradingAnAttackAndTheShieldTakesTheirPrices()
    {
        Profile p = OpenShop(500);
        // The attack upgrade costs 100 (500 to 400), and the shield costs 150 (400 to 250); the
        // obstacles level stays 0.
        Do("click UpgradeAttackFireball", "wait 1", "click BuyAttack", "wait 1");
        Assert.Equal(1, p.BasicAttackLevels[SpellBook.FireballId].Value);
        Assert.Equal(400, p.Gold.Value);
        Do("click Close", "wait 1", "click Defense", "wait 1", "click UpgradeShield", "wait 1");
        Assert.EndsWith("\"Shield\"", Line("ConfirmSkill/Window/Name"));
        Do("click BuySkill", "wait 1");
        Assert.Equal(1, p.ShieldLevel.Value);
        Assert.Equal(0, p.ObstaclesLevel.Value);
        Assert.Equal(250, p.Gold.Value);
        Assert.True(Mgr.IsOnTop(Mgr.ScrDefense));
        // The confirmation opened again for the obstacles before it has slid out shows their level.
        Do("click UpgradeShield", "wait 1", "click Cancel", "wait 0.1", "click UpgradeObstacles", "wait 1");
        Assert.EndsWith("[roman1]", Line("BuySkillGroup/Level"));
        Assert.EndsWith("\"<nobr>HP: 200 +50</nobr>\"", Line("BuySkillGroup/Stats"));
    }

    [Fact]
    public void ChargeCapLevelCapAndLockedSlot()
    {
        // Fireball is one level below the top and already holds that level's full charges.
        Profile p = OpenShop(5000, q =>
        {
            q.SpellLevels[SpellBook.FireballId].Value = SpellBook.LvlMax - 1;
            q.SpellCharges[SpellBook.FireballId].Value = SpellBook.CalcMaxCharges(SpellBook.LvlMax - 1);
        });
        // Buying at the cap only plays the error sound: gold stays 5000 and charges stay at 22,
        // the cap at that level.
        Assert.Contains("Sound play: ShopError", Printed("click BuyFireball"));
        Assert.Equal(5000, p.Gold.Value);
        Assert.Equal(22, p.SpellCharges[SpellBook.FireballId].Value);
        Assert.EndsWith("\"Max Level\"", Line("UpgradeFireball/Caption"));
        Assert.EndsWith("button(off)", Line("UpgradeFireball"));
        // A locked spell: its lock shows, its charges don't, nothing can be bought or upgraded.
        Assert.NotNull(Line("SlotLightning/Lock"));
        Assert.Null(Line("SlotLightning/Charges"));
        Assert.EndsWith("button(off)", Line("BuyLightning"));
        Assert.EndsWith("button(off)", Line("UpgradeAttackLightning"));
    }
}

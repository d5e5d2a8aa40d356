/*
 * Plays level 5 and checks the three spells: Fireball dragged from its slot, Lightning by a
 * two-finger sideways swipe and Blizzard by a pinch. It also covers charges, cooldowns, the shop
 * opened from an empty slot, locked and disabled slots, and how the cursor snaps. StartLevel saves
 * a profile with every spell unlocked (or every one but Lightning) and the same number of charges
 * in each, then runs half a second so the level is up. Slot and Px turn slot ids and world points
 * into screen pixels for Device commands, and DragSlot plays one whole drag. Charges are read back
 * from Active, the profile the game plays with.
 */
using static TestGame;
using UnityEngine;
using Xunit;

public class SpellTests
{
    static PlayerSpells Spells => GlobalBehaviour<PlayerSpells>.Instance;
    static ScreenMgrGame Screens => GlobalBehaviour<ScreenMgrGame>.Instance;

    // Level 5 replayed with the spells unlocked and charged, so no tutorial step comes in.
    static void StartLevel(int charges = 3, int gold = 0, bool lightning = true)
    {
        TestGame.StartLevel(4, p =>
        {
            p.LevelUnlocked.Value = 10;
            p.Gold.Value = gold;
            p.TutRunOutOfSpells.Value = true;
            for (int i = 0; i < SpellBook.Count; i++)
            {
                p.SpellsUnlocked[i].Value = lightning || i != SpellBook.LightningId;
                p.SpellCharges[i].Value = charges;
            }
        });
        Engine.Run(0.5f);
    }

    static string Slot(int id)
    {
        // The slots lie on y 640, 120 pixels apart from x 80: id 0 gives "80 640" and id 2 gives
        // "320 640".
        return (80 + id * 120) + " 640";
    }

    static void DragSlot(int id, float x, float y)
    {
        // The move to 400 400 lifts the finger off the slot bar before it reaches the target
        // point.
        Do("down 0 " + Slot(id), "move 0 400 400", "move 0 " + Px(x, y), "up 0");
    }

    [Fact]
    public void FireballDraggedOntoAliensHurtsThoseInReachTakesAChargeAndStartsTheCooldown()
    {
        StartLevel();
        // All three aliens are on rail 1: near at x 2 and beside at x 3 fall within reach of a
        // drop at 2.4, while far at -2 does not.
        UnitRefs near = Spawn("Alien1", 1, 2f), beside = Spawn("Alien1", 1, 3f), far = Spawn("Alien1", 1, -2f);
        Do("down 0 " + Slot(0), "move 0 400 400", "move 0 " + Px(2.4f, 0f));
        // While the finger is still down, the spell is casting, the cast button mode is on and the
        // dragged icon shows.
        Assert.True(Spells.IsCasting);
        Assert.True(UnityEngine.Object.FindObjectOfType<InputModeCastButton>().On);
        Assert.Contains("SpellDragged [icon_fireball]", Device.Show());
        Do("up 0");
        Assert.True(near.DamagableRef.IsDead);
        Assert.True(beside.DamagableRef.IsDead);
        Assert.False(far.DamagableRef.IsDead);
        // The release uses one charge (3 to 2), starts the cooldown on the slot and in
        // PlayerSpells, and swaps the dragged icon for the explosion.
        Assert.Equal(2, Active.SpellCharges[SpellBook.FireballId].Value);
        Assert.True(Spells.Slots[SpellBook.FireballId].IsOnCooldown);
        Assert.True(Spells.IsOnCooldown(SpellBook.FireballId));
        Assert.False(Spells.IsCasting);
        Assert.False(UnityEngine.Object.FindObjectOfType<InputModeCastButton>().On);
        string screen = Device.Show();
        Assert.Contains("Explosion(Clone) [explosion]", screen);
        Assert.DoesNotContain("SpellDragged", screen);
    }

    [Fact]
    public void TwoFingersSwipedSidewaysStrikeTheRailWithLightning()
    {
        StartLevel();
        UnitRefs hit = Spawn("Alien1", 1, 1f), other = Spawn("Alien1", 3, 1f);
        // Both fingers lie at y 0.3 and move 2 units right, which strikes only the rail there: the
        // alien on rail 1 dies, the one on rail 3 lives, and only a Lightning charge is used.
        Do("down 0 " + Px(-1f, 0.3f), "down 1 " + Px(0f, 0.3f), "move 0 " + Px(1f, 0.3f), "move 1 " + Px(2f, 0.3f));
        Assert.True(Spells.IsCasting);
        Assert.Equal(SpellBook.LightningId, Spells.CursorSpellId);
        Do("up 0", "up 1");
        Assert.True(hit.DamagableRef.IsDead);
        Assert.False(other.DamagableRef.IsDead);
        Assert.Equal(2, Active.SpellCharges[SpellBook.LightningId].Value);
        Assert.Equal(3, Active.SpellCharges[SpellBook.FireballId].Value);
    }

    [Fact]
    public void PinchCastsBlizzardWhichSlowsTheAliensForAWhile()
    {
        StartLevel();
        UnitRefs alien = Spawn("Alien1", 4, 3f);
        // Two fingers on x 600 spread apart vertically, from 300 and 360 out to 240 and 400, which
        // casts Blizzard.
        Do("down 0 600 300", "down 1 600 360", "move 0 600 260", "move 1 600 400", "move 0 600 240", "up 0", "up 1");
        Assert.Equal(2, Active.SpellCharges[SpellBook.BlizzardId].Value);
        Assert.Contains("Casters/Blizzard [blizzard]", Device.Show());
        Assert.Equal(0.3f, alien.CtrlRef.TimescaleFreeze);
        Engine.Run(1.1f); // the blow's flinch, slowed too
        float x = alien.tr.position.x;
        Engine.Run(1);
        // Slowed to 0.3, the alien covers 1.5 × 0.3 = 0.45 units in that second, within 0.01.
        Assert.Equal(1.5f * 0.3f, alien.tr.position.x - x, 0.01f);
        // Four more seconds end the freeze, putting the timescale back to 1 and removing the
        // caster.
        Engine.Run(4);
        Assert.Equal(1f, alien.CtrlRef.TimescaleFreeze);
        Assert.DoesNotContain("Casters/Blizzard", Device.Show());
    }

    [Fact]
    public void BlizzardAtLevelTwoHurtsAndFreezesAsTheShopSays()
    {
        StartLevel();
        Active.SpellLevels[SpellBook.BlizzardId].Value = 1;
        UnitRefs alien = Spawn("Alien1", 4, 3f);
        // At level 1 the cast, made straight through CastSpell, leaves the alien at health 0.76,
        // and the freeze still holds at 3.9 s but is gone by 4.1 s.
        Spells.CastSpell(SpellBook.BlizzardId);
        Assert.Equal(0.76f, alien.DamagableRef.Health, 3);
        Engine.Run(3.9f);
        Assert.Equal(0.3f, alien.CtrlRef.TimescaleFreeze);
        Engine.Run(0.2f);
        Assert.Equal(1f, alien.CtrlRef.TimescaleFreeze);
    }

    [Fact]
    public void EmptySlotOpensTheShopWhereABoughtChargePopsUp()
    {
        StartLevel(0, 500);
        // A tap on a slot with no charges opens the shop instead of casting; the profile holds 500
        // gold.
        Do("down 0 " + Slot(0), "up 0", "wait 1");
        Assert.True(Screens.IsOnTop(Screens.ScrShop));
        Assert.False(Spells.IsCasting);
        Do("click BuyFireball");
        Assert.Equal(1, Active.SpellCharges[SpellBook.FireballId].Value);
        Assert.True(Active.Gold.Value < 500);
        // The shop's gold label follows the lowered gold, and a +1 notification shows that stays
        // less than 4 s.
        Assert.EndsWith("\"" + Active.Gold.Value + "\"", Line("Shop/Gold/Amount"));
        Assert.Contains("Notifications/SpellNotification(Clone)/Label \"+1\"", Device.Show());
        Do("wait 4");
        Assert.DoesNotContain("SpellNotification", Device.Show());
    }

    [Fact]
    public void LockedOrDisabledSlotDoesNothing()
    {
        StartLevel(lightning: false);
        Assert.True(Spells.IsLockedSlot(SpellBook.LightningId));
        Assert.Contains("SlotLightning/Lock [lock]", Device.Show());
        // Lightning is locked by StartLevel and Blizzard is disabled here; dragging either one
        // casts nothing, keeps its 3 charges and opens no shop.
        Spells.DisableSlot(SpellBook.BlizzardId);
        foreach (int id in new[] { SpellBook.LightningId, SpellBook.BlizzardId })
        {
            Do("down 0 " + Slot(id), "move 0 " + Px(0f, 0f));
            Assert.False(Spells.IsCasting);
            Do("up 0");
            Assert.Equal(3, Active.SpellCharges[id].Value);
        }
        Assert.False(Screens.IsOpened(Screens.ScrShop));
    }

    [Fact]
    public void CastIsRefusedOnCooldownAndOffTheField()
    {
        StartLevel();
        // The first drag uses a charge (3 to 2); the second, made at once, is refused while the
        // cooldown runs.
        DragSlot(SpellBook.FireballId, 2f, 0f);
        Assert.Equal(2, Active.SpellCharges[SpellBook.FireballId].Value);
        DragSlot(SpellBook.FireballId, 2f, 0f);
        Assert.Equal(2, Active.SpellCharges[SpellBook.FireballId].Value);
        Engine.Run(3);
        // After 3 s the cooldown is over, but drops at y 3.5 and at x 8 lie off the field and are
        // refused; only the drop at (2, 0) uses a charge, taking it to 1.
        DragSlot(SpellBook.FireballId, 2f, 3.5f);
        DragSlot(SpellBook.FireballId, 8f, 0f);
        Assert.Equal(2, Active.SpellCharges[SpellBook.FireballId].Value);
        DragSlot(SpellBook.FireballId, 2f, 0f);
        Assert.Equal(1, Active.SpellCharges[SpellBook.FireballId].Value);
    }

    [Fact]
    public void CursorSnapsToRailsAndColumns()
    {
        StartLevel();
        SpellCursor cursor = UnityEngine.Object.FindObjectOfType<SpellCursor>();
        Spells.ShowCursor(SpellBook.FireballId);
        // The Fireball cursor follows the finger freely, to (1.3, -0.8).
        Do("down 0 " + Px(1.3f, -0.8f));
        Assert.Equal(1.3f, cursor.CursorPosWorld.x, 2);
        Assert.Equal(-0.8f, cursor.CursorPosWorld.y, 2);
        Spells.HideCursor();
        Spells.ShowCursor(SpellBook.LightningId);
        Do("move 0 " + Px(1.3f, -0.7f));
        // The Lightning cursor snaps y to the rail at -1.2 from -0.7 and leaves x alone; with
        // RoundToColumns also set, x snaps from 1.3 to 2.
        Assert.Equal(-1.2f, cursor.CursorPosWorld.y, 2);
        Assert.Equal(1.3f, cursor.CursorPosWorld.x, 2);
        cursor.RoundToColumns = true;
        Do("move 0 " + Px(1.3f, -0.8f));
        Assert.Equal(new Vector3(2f, -1.2f), cursor.CursorPosWorld);
    }
}

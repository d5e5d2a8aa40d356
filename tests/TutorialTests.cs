/*
 * Plays the in-level tutorial steps: level 1's shooting hint, level 2's drag, level 3's Fireball,
 * level 4's last charge, the Lightning and Blizzard steps and the out-of-spells step. StartLevel
 * takes the level counted from 1, saves a profile prepared for it, loads gameplay and runs a
 * second so the level's step is open. TutorialUp reports whether the tutorial screen is open.
 * Steps are driven by Device gestures at fixed pixels or at Px points. Checks read Active, a
 * Profile reloaded from the save, Time.timeScale and the Device screen text.
 */
using static TestGame;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static ScreenMgrGame Screens => GlobalBehaviour<ScreenMgrGame>.Instance;
    static PlayerSpells Spells => GlobalBehaviour<PlayerSpells>.Instance;

    // Level (counted from 1) as the map starts it, on a profile unlocked up to that level index
    // with those spells unlocked; the level's step opens half a second into the game.
    static void StartLevel(int level, int unlocked, params int[] spells)
    {
        TestGame.StartLevel(level - 1, p =>
        {
            p.LevelUnlocked.Value = unlocked;
            foreach (int id in spells)
            {
                p.SpellsUnlocked[id].Value = true;
            }
        });
        Engine.Run(1f);
    }

    static bool TutorialUp => Screens.IsOpened(Screens.ScrTutorial);

    [Fact]
    public void LevelOneFreezesAnAlienUnderTheShootingHintAndASwipeOverItClosesIt()
    {
        StartLevel(1, 0);
        // The hint keeps an alien at (-6, -1.2) under the label; a swipe along y -1 from x -7 to
        // -5 crosses it, which closes the step, sets the timescale back to 1 and removes that
        // alien.
        Engine.Run(1f);
        string screen = Device.Show();
        Assert.Contains("Tutorial/Label \"Swipe over the alien", screen);
        Assert.Contains("Tutorial/FakeSprite [Alien1]", screen);
        Assert.Contains("Units/Unit(Clone) [Alien1] @(-6.00, -1.20)", screen);

        Do("down 0 " + Px(-7f, -1f), "move 0 " + Px(-6.5f, -1f), "move 0 " + Px(-6f, -1f), "move 0 " + Px(-5f, -1f), "up 0", "wait 1");
        Assert.False(TutorialUp);
        Assert.Equal(1f, Time.timeScale);
        screen = Device.Show();
        Assert.DoesNotContain("Tutorial/", screen);
        Assert.DoesNotContain("@(-6.00, -1.20)", screen);
    }

    [Fact]
    public void LevelTwoDragStepClosesOnARealDragAndMarksTutDrag()
    {
        // With one level unlocked, level 2 opens the drag step with TutDrag still false.
        StartLevel(2, 1);
        Assert.True(TutorialUp);
        Assert.False(Active.TutDrag.Value);
        // The finger rests 0.5 s at (4, -2.3) before moving to (-3, -1.3), a real drag that closes
        // the step.
        Do("down 0 " + Px(4f, -2.3f), "wait 0.5", "move 0 " + Px(2f, -2f), "move 0 " + Px(-3f, -1.3f), "up 0", "wait 1");
        Assert.False(TutorialUp);
        // A new Profile(0) loaded from the save shows TutDrag was written to disk, not just set in
        // memory.
        Profile saved = new Profile(0);
        saved.Load();
        Assert.True(saved.TutDrag.Value);
        Assert.DoesNotContain("Tutorial/", Device.Show());
    }

    [Fact]
    public void LevelThreeStepUnlocksFireballAndClosesOnItsCast()
    {
        // The step unlocks the Fireball itself, since no spell is passed in, and disables
        // Lightning meanwhile.
        StartLevel(3, 2);
        Assert.True(TutorialUp);
        Assert.True(Active.SpellsUnlocked[SpellBook.FireballId].Value);
        Assert.False(Spells.IsLockedSlot(SpellBook.FireballId));
        Assert.True(Spells.IsDisabledSlot(SpellBook.LightningId));
        Assert.Contains("LabelBottom \"<color=#EF201CFF>Fireball!</color>\"", Device.Show());
        // Dragging from the Fireball's slot pixel onto the alien at (-6, -1.2) closes the step and
        // uses the only charge, leaving 0.
        Do("down 0 80 640", "move 0 400 400", "move 0 " + Px(-6f, -1.2f), "up 0", "wait 1");
        Assert.False(TutorialUp);
        Assert.Equal(0, Active.SpellCharges[SpellBook.FireballId].Value);
    }

    [Fact]
    public void LevelFourStepsLastChargeOpensTheOutOfSpellsStepAfterTheStepEnds()
    {
        StartLevel(4, 3, SpellBook.FireballId);
        // A two-finger swipe at x 190 and 230 uses the last Fireball charge, so its slot in the
        // step shows 0.
        Do("down 0 190 420", "down 1 230 420", "move 0 190 350", "move 1 230 350", "move 0 190 280", "move 1 230 280", "up 0", "up 1", "wait 1");
        Assert.Contains("Tutorial/Root/SlotFireball/Charges \"0\"", Device.Show());
        // A tap on the empty slot opens the out-of-spells step's shop, and closing it ends the
        // step with the timescale back at 1.
        Do("down 0 80 640", "up 0", "wait 1", "click Close", "wait 1");
        Assert.False(TutorialUp);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LockedFireballIsNotCastByGestureDuringTheLightningStep()
    {
        StartLevel(10, 9, SpellBook.FireballId, SpellBook.LightningId);
        Active.SpellCharges[SpellBook.FireballId].Value = 2;
        // The two-finger swipe at x 600 and 640 during the Lightning step leaves the Fireball's 2
        // charges untouched, and the step stays up.
        Do("down 0 600 420", "down 1 640 420", "move 0 600 350", "move 1 640 350", "move 0 600 280", "move 1 640 280", "up 0", "up 1");
        Assert.Equal(2, Active.SpellCharges[SpellBook.FireballId].Value);
        Assert.True(TutorialUp);
    }

    [Fact]
    public void ReplayOfLevelSixWithLightningLockedLeavesLightningAndBlizzardDisabled()
    {
        // Level 6 is replayed with 12 levels unlocked and only the Fireball: no step opens,
        // Fireball is enabled, and Lightning and Blizzard stay disabled.
        StartLevel(6, 12, SpellBook.FireballId);
        Assert.False(TutorialUp);
        Assert.False(Spells.IsDisabledSlot(SpellBook.FireballId));
        Assert.True(Spells.IsDisabledSlot(SpellBook.LightningId));
        Assert.True(Spells.IsDisabledSlot(SpellBook.BlizzardId));
    }

    [Fact]
    public void SpellRunDownToNoChargesOpensTheOutOfSpellsStepWhichClosesWithTheShop()
    {
        StartLevel(6, 12, SpellBook.FireballId);
        Active.SpellCharges[SpellBook.FireballId].Value = 1;
        // Casting the single charge at the origin empties the slot, which opens the out-of-spells
        // step.
        Do("down 0 80 640", "move 0 400 400", "move 0 " + Px(0f, 0f), "up 0", "wait 1");
        Assert.True(TutorialUp);
        Assert.Contains("You ran out of spells", Device.Show());
        // A tap on the empty slot opens the shop; closing it ends the step, sets TutRunOutOfSpells
        // and leaves the shop no longer a popup.
        Do("down 0 80 640", "up 0", "wait 1");
        Assert.True(Screens.IsOpened(Screens.ScrShop));
        Do("click Close", "wait 1");
        Assert.False(TutorialUp);
        Assert.True(Active.TutRunOutOfSpells.Value);
        Assert.False(Screens.ScrShop.IsPopup);
    }

    [Fact]
    public void LevelTwentyTeachesBlizzardByPinch()
    {
        // The Blizzard step unlocks Blizzard itself and locks the Fireball while it runs.
        StartLevel(20, 19, SpellBook.FireballId, SpellBook.LightningId);
        Assert.True(TutorialUp);
        Assert.True(Spells.IsLockedSlot(SpellBook.FireballId));
        Assert.False(Spells.IsLockedSlot(SpellBook.BlizzardId));
        Assert.True(Active.SpellsUnlocked[SpellBook.BlizzardId].Value);
        Assert.Contains("Blizzard!", Device.Show());
        // The pinch at x 600 uses Blizzard's charge (0 left) and ends the step, after which
        // Fireball and Lightning are no longer locked.
        Do("down 0 600 300", "down 1 600 360", "move 0 600 260", "move 1 600 400", "move 0 600 240", "up 0", "up 1", "wait 1");
        Assert.False(TutorialUp);
        Assert.Equal(0, Active.SpellCharges[SpellBook.BlizzardId].Value);
        Assert.False(Spells.IsLockedSlot(SpellBook.FireballId));
        Assert.False(Spells.IsLockedSlot(SpellBook.LightningId));
    }
}

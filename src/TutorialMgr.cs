/*
 * Chooses the tutorial for the level each time a game starts. The spell run-out step starts on any
 * level until the profile marks it seen. The level table then maps each of the first 20 levels to
 * its step. A level the player has already passed gets an entry that only restricts the spells not
 * yet unlocked.
 */
using UnityEngine;

public class TutorialMgr : MonoBehaviour {
    private TutorialEntry[] tutorials;
    private Profile profile;

    private TutTestDisableLB blockLB;
    private TutTestDisableB blockB;

    private void Start() {
        GlobalBehaviour<SequenceSpawner>.Instance.OnGameStarted += SequenceSpawner_OnGameStarted;
    }

    private void SequenceSpawner_OnGameStarted() {
        profile = GlobalBehaviour<ProfileLoader>.Instance.Active;

        int level = GlobalBehaviour<LevelMgr>.Instance.Level;

        if (!profile.TutRunOutOfSpells.Value) {
            StartCoroutine(new TutRunOutOfSpells().WaitForShow());
        }

        tutorials = new TutorialEntry[LevelMgr.LevelMax];

        // Levels at or past LevelMax get no level tutorial.
        if (level >= tutorials.Length) return;

        blockLB = new TutTestDisableLB();
        blockB = new TutTestDisableB();

        tutorials[0] = new TutShootEnemy();
        tutorials[1] = new TutDragObstacle();

        tutorials[2] = new TutCastFireballOld();
        tutorials[3] = new TutCastFireball();
        tutorials[4] = blockLB;
        tutorials[5] = blockLB;
        tutorials[6] = blockLB;
        tutorials[7] = blockLB;
        tutorials[8] = blockLB;

        tutorials[9] = new TutCastLightning();
        tutorials[10] = blockB;
        tutorials[11] = blockB;
        tutorials[12] = blockB;
        tutorials[13] = blockB;
        tutorials[14] = blockB;
        tutorials[15] = blockB;
        tutorials[16] = blockB;
        tutorials[17] = blockB;
        tutorials[18] = blockB;

        tutorials[19] = new TutCastBlizzard();

        TutorialEntry entry = tutorials[level];

        int unlockedLevel = profile.LevelUnlocked.Value;

        // Replaying a passed level skips its teaching step. For example, on level 5 with Fireball
        // and Lightning unlocked but not Blizzard, blockB runs.
        if (unlockedLevel > level) {
            entry = GetSpellEntry();
        }

        // The null test uses the level's table slot, so a level with no table entry starts
        // nothing, even on a replay.
        if (tutorials[level] != null) {
            StartCoroutine(entry.WaitForShow());
        }
    }

    private TutorialEntry GetSpellEntry() {
        if (!profile.SpellsUnlocked[SpellBook.FireballId].Value) {
            return new TutTestDisableAll();
        }

        if (!profile.SpellsUnlocked[SpellBook.LightningId].Value) {
            return blockLB;
        }

        if (!profile.SpellsUnlocked[SpellBook.BlizzardId].Value) {
            return blockB;
        }

        return new TutTestNothing();
    }
}

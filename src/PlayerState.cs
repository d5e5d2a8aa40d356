/*
 * Holds the gameplay permission flags and ends the level. On Start it loads settings, then reads
 * the scene arguments to load the chosen profile and level, and destroys them afterwards.
 * LevelCompleted and GameOver both hide the spell cursor and push the completed screen, marked as
 * won or lost. Only a win can unlock the next level.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerState : GlobalBehaviour<PlayerState>, IGlobal {
    public Canvas HudRef;
    public Canvas LevelCompletedRef;
    public Canvas GameOverRef;

    public int LevelBeingLoaded=-1;

    public bool DraggingAllowed=true;
    public bool SpellsAllowed=true;
    public bool ShootingAllowed=true;
    public bool Autopilot;
    public bool DraggingForbidden;

    private Profile profile;

    private bool endless;
    public  bool Endless {
        get {
            return endless;
        }
        set {
            // The event fires on every assignment, including the one made in Load.
            endless=value;
            if(EndlessChanged!=null) {
                EndlessChanged(endless);
            }

        }
    }



    private bool inputAllowed=true;
    public bool InputAllowed {
        get {
            // A pointer over a UI object blocks input, whatever the stored flag says.
            if(EventSystem.current.IsPointerOverGameObject()) {
                return false;
            }
            return inputAllowed;
        }
        set { inputAllowed = value; }
    }

    public bool Inited {
        get;
        set;
    }

    public event GameEvent<bool> EndlessChanged;

    private void Awake() {
        InitInstance();
    }

    private void Start() {
        Load();
    }

    public void LevelCompleted() {
        DisableGameplay();
        UnlockLevel();
        ScreenCompleted screen= GlobalBehaviour<ScreenMgrGame>.Instance.ScrCompleted as ScreenCompleted;
        screen.SetWon(true);
        GlobalBehaviour<ScreenMgrGame>.Instance.Push(screen);
    }

    public void GameOver() {
        // This returns if the game-over screen is already open, so repeated calls do nothing.
        if(GlobalBehaviour<ScreenMgrGame>.Instance.IsOpened(GlobalBehaviour<ScreenMgrGame>.Instance.ScrGameover)) {
            return;
        }
        DisableGameplay();
        // A loss keeps a fifth of the gold, rounded down: 47 becomes 9.4, then 9.
        GlobalBehaviour<PlayerScore>.Instance.GoldEarned=Mathf.FloorToInt(GlobalBehaviour<PlayerScore>.Instance.GoldEarned*0.2f);
        ScreenCompleted screen=GlobalBehaviour<ScreenMgrGame>.Instance.ScrCompleted as ScreenCompleted;
        screen.SetWon(false);
        GlobalBehaviour<ScreenMgrGame>.Instance.Push(screen);
    }

    private void DisableGameplay() {
        GlobalBehaviour<PlayerSpells>.Instance.HideCursor(true);
    }

    private void Load() {
        GlobalBehaviour<SettingsLoader>.Instance.Load();
        if(GameplaySceneArgs.Exists) {
            var args=GameplaySceneArgs.Get();
            LevelBeingLoaded=args.Level;
            Endless=args.Endless;
            GlobalBehaviour<ProfileLoader>.Instance.Load(args.ProfileId);
            profile=GlobalBehaviour<ProfileLoader>.Instance.Active;
            GlobalBehaviour<LevelMgr>.Instance.Level=args.Level;
            // The level and profile are applied before the arguments are destroyed. Without
            // arguments, only an error is logged.
            GameplaySceneArgs.DestroyInstance();
        } else {
            Debug.LogError("GameplaSceneArgs does not exist");
        }
        LevelBeingLoaded=-1;
    }

    private void UnlockLevel() {
        // This advances only when the current level is the newest unlocked one and the mode is not
        // endless, so replaying older levels and endless runs never unlock further levels or grant
        // rewards.
        if(!Endless && profile.LevelUnlocked.Value==GlobalBehaviour<LevelMgr>.Instance.Level) {
            profile.LevelUnlocked.Value++;
            // The first win leaves the level's reward on its map dot.
            LevelData data = GlobalBehaviour<LevelMgr>.Instance.Data;
            profile.SetReward(GlobalBehaviour<LevelMgr>.Instance.Level, new LevelReward(data.RewardGold, data.RewardTrophy));
        }
    }
}

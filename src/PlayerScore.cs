/*
 * Holds the run's score counters. Gold and survivors raise change events on every assignment, even
 * when the value is unchanged, while kills and shots are plain fields.
 */
using UnityEngine;

public class PlayerScore : GlobalBehaviour<PlayerScore>, IGlobal {
    public static bool EnemyDecreasesScore=true;

    private int goldEarned;

    /// <summary>
    /// Other code writes this field directly, and no event is raised.
    /// </summary>
    public int AliensKilled;
    private int survivorsSaved;
    public int BulletsShot;

    public event GameEvent<int> GoldEarnedChanged;

    public event GameEvent<int> OnSurvivorsSavedChanged;

    public int SurvivorsSaved {
        get {
            return survivorsSaved;
        }
        set {
            survivorsSaved=value;
            if(OnSurvivorsSavedChanged!=null) {
                OnSurvivorsSavedChanged(value);
            }
        }
    }

    public int GoldEarned {
        get {
            return goldEarned;
        }
        set {
            goldEarned=value;
            if(GoldEarnedChanged!=null) {
                GoldEarnedChanged(goldEarned);
            }
        }
    }

    public bool Inited {
        get;
        set;
    }

    private void Awake() {
        InitInstance();
    }

    private void Start() {
        // Setting these through the properties means listeners receive the starting zero for gold
        // and survivors.
        GoldEarned=0;
        AliensKilled=0;
        SurvivorsSaved=0;
        BulletsShot=0;
    }
}

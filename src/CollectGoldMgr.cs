using System;
using UnityEngine;

/// <summary>
/// The gold mines on the map and their buttons. A mine opens once the level that the map data
/// gives for it is won, then gathers gold at its rate until collected. The profile keeps each
/// mine's gold with the time it was last counted, so time away counts too.
/// </summary>
public class CollectGoldMgr : GlobalBehaviour<CollectGoldMgr>
{
    [SerializeField]
    private UiButtonCollectGold[] buttons = new UiButtonCollectGold[0];

    private readonly GoldMine[] mines = { new GoldMine(), new GoldMine(), new GoldMine() };

    private Profile profile;

    // The clock at the run's start less the unscaled time then: the mines count unscaled time,
    // and the clock carries it from one run to the next.
    private static long runStart;

    private static int Now
    {
        get
        {
            if (runStart == 0)
            {
                runStart = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (long)Time.unscaledTime;
            }
            return (int)(runStart + (long)Time.unscaledTime);
        }
    }

    public UiButtonCollectGold GetMineButton(int i)
    {
        return buttons[i];
    }

    public GoldMine GetMine(int i)
    {
        return mines[i];
    }

    public void Collect(int i)
    {
        profile.Gold.Value += mines[i].AccumulatedGold;
        mines[i].AccumulatedGold = 0;
        profile.GoldMineGold[i].Value = 0;
        profile.Save();
    }

    private void OnEnable()
    {
        profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        float[] rates = GlobalBehaviour<ProfileLoader>.Instance.MapDataRef.MineRates;
        for (int i = 0; i < mines.Length; i++)
        {
            mines[i].AccumulatedGold = profile.GoldMineGold[i].Value;
            if (profile.GoldMineTime[i].Value != 0)
            {
                mines[i].Gather(rates[i], Mathf.Max(0, Now - profile.GoldMineTime[i].Value));
            }
        }
        profile.LevelUnlocked.OnChanged += LevelUnlocked_OnChanged;
        LevelUnlocked_OnChanged(profile.LevelUnlocked.Value);
    }

    private void OnDisable()
    {
        profile.LevelUnlocked.OnChanged -= LevelUnlocked_OnChanged;
    }

    private void LevelUnlocked_OnChanged(int unlocked)
    {
        int[] levels = GlobalBehaviour<ProfileLoader>.Instance.MapDataRef.MineLevels;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (unlocked > levels[i])
            {
                profile.GoldMineUnlocked[i].Value = true;
            }
            buttons[i].gameObject.SetActive(profile.GoldMineUnlocked[i].Value);
        }
    }

    private void Update()
    {
        float[] rates = GlobalBehaviour<ProfileLoader>.Instance.MapDataRef.MineRates;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (profile.GoldMineUnlocked[i].Value)
            {
                bool first = profile.GoldMineTime[i].Value == 0;
                mines[i].Gather(rates[i], Time.unscaledDeltaTime);
                profile.GoldMineGold[i].Value = mines[i].AccumulatedGold;
                // Back by the part not yet whole, so that it is counted again.
                profile.GoldMineTime[i].Value = Now - (int)(mines[i].Part * 60f / rates[i]);
                // From here any save holds a gold and time that give the later gold; collects save.
                if (first)
                {
                    profile.Save();
                }
            }
        }
    }
}

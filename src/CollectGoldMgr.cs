using UnityEngine;

/// <summary>
/// The gold mines on the map and their buttons. A mine opens once the level that the map data
/// gives for it is won, then gathers gold at its rate until collected.
/// </summary>
public class CollectGoldMgr : GlobalBehaviour<CollectGoldMgr>
{
    [SerializeField]
    private UiButtonCollectGold[] buttons = new UiButtonCollectGold[0];

    private readonly GoldMine[] mines = { new GoldMine(), new GoldMine(), new GoldMine() };

    private Profile profile;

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
        profile.Save();
    }

    private void OnEnable()
    {
        profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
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
                mines[i].Gather(rates[i], Time.unscaledDeltaTime);
            }
        }
    }
}

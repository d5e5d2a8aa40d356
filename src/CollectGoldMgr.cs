using System;
using UnityEngine;

/// <summary>
/// The gold mines on the map and their buttons.
/// </summary>
public class CollectGoldMgr : GlobalBehaviour<CollectGoldMgr>
{
    [SerializeField]
    private UiButtonCollectGold[] buttons = new UiButtonCollectGold[0];

    public UiButtonCollectGold GetMineButton(int i)
    {
        return buttons[i];
    }

    public GoldMine GetMine(int i)
    {
        throw new NotImplementedException();
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's overlay button that tells of gold waiting in the mines: its bell shows only while an
/// open mine holds gold.
/// </summary>
public class UiButtonCollectNotification : MonoBehaviour
{
    [SerializeField]
    private Image bellRef;

    private void Update()
    {
        Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        bool gold = false;
        for (int i = 0; i < Profile.GoldMineCount; i++)
        {
            gold |= profile.GoldMineUnlocked[i].Value && profile.GoldMineGold[i].Value > 0;
        }
        bellRef.enabled = gold;
    }
}

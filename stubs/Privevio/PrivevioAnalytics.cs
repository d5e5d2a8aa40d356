// Stands in for the maker's analytics: prints each event it would send.
using UnityEngine;

public static class PrivevioAnalytics
{
    public static void SendAdCompleted(int rewardId)
    {
        Debug.Log("Analytics: AdCompleted reward " + rewardId);
    }

    public static void SendAdAborted(int rewardId)
    {
        Debug.Log("Analytics: AdAborted reward " + rewardId);
    }

    public static void SendSpellLevelUp(int worldLevel, int spellId)
    {
        Debug.Log("Analytics: SpellLevelUp world " + worldLevel + " spell " + spellId);
    }
}

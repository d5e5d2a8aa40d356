using System.Collections;
using UnityEngine;

/// <summary>
/// The menu's counterpart of TutorialMgr: when the map opens, it starts the map's steps whose
/// profile flag is still false, one at a time. Each step's WaitForShow decides whether it shows.
/// </summary>
public class MenuTutorialMgr : MonoBehaviour
{
    private bool running;

    private void Awake()
    {
        // Before the screen manager's Start, which may push the map at once.
        GlobalBehaviour<ScreenMgrMenu>.Instance.OnScreenOpened += ScreenMgrMenu_OnScreenOpened;
    }

    private void ScreenMgrMenu_OnScreenOpened(ScreenMenuBase scr)
    {
        if (!running && scr == GlobalBehaviour<ScreenMgrMenu>.Instance.ScrLevelSelect)
        {
            StartCoroutine(ShowSteps());
        }
    }

    private IEnumerator ShowSteps()
    {
        running = true;
        ScreenMgrMenu mgr = GlobalBehaviour<ScreenMgrMenu>.Instance;
        Profile profile = GlobalBehaviour<ProfileLoader>.Instance.Active;
        TutorialEntry[] steps = { new TutGetReward(), new TutMine(), new TutOpenShop(), new TutOpenDefense() };
        ObservableBool[] done = { profile.TutGetReward, profile.TutMine, profile.TutOpenShop, profile.TutOpenDefense };
        for (int i = 0; i < steps.Length; i++)
        {
            if (done[i].Value)
            {
                continue;
            }
            yield return steps[i].WaitForShow();
            while (mgr.IsOpened(mgr.ScrTutorial))
            {
                yield return null;
            }
        }
        running = false;
    }
}

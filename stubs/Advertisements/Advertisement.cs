// Stands in for Unity Ads (UnityEngine.Advertisements): an ad is always ready; showing one pauses the
// app for a second of frames, resumes it and reports the result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // The result the next ad reports; a test may set another, which holds for that one ad.
        public static ShowResult NextResult = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            var go = new GameObject("[Advertisement]");
            Object.DontDestroyOnLoad(go);
            go.AddComponent<AdPlayer>().options = options;
            Engine.Pause(true);
        }
    }

    public class AdPlayer : MonoBehaviour
    {
        internal ShowOptions options;
        float left = 1f;

        void Update()
        {
            left -= Time.unscaledDeltaTime;
            if (left > 0 || !enabled) return;
            enabled = false;
            Destroy(gameObject);
            Engine.Pause(false);
            ShowResult result = Advertisement.NextResult;
            Advertisement.NextResult = ShowResult.Finished;
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}

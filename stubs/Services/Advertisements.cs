// Stand-in for Unity Ads (UnityEngine.Advertisements): no video is shown and no ad network is reached.
// An ad is ready while Advertisement.TestReady is true (default); a shown ad reports Advertisement.TestResult
// (default Finished) to its ShowOptions.resultCallback and prints one line saying so. Only tests set the two.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Test hooks (not Unity API): whether an ad is ready, and what a shown ad reports.
        public static bool TestReady { get; set; } = true;
        public static ShowResult TestResult { get; set; } = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return TestReady;
        }

        public static void Show()
        {
            Show(null, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            string placement = string.IsNullOrEmpty(placementId) ? "default placement" : placementId;
            ShowResult result;

            if (TestReady)
            {
                result = TestResult;
                Engine.Print("ad: shown " + placement + " -> " + result);
            }
            else
            {
                // Unity Ads answers Failed when an ad that isn't ready is asked for.
                result = ShowResult.Failed;
                Engine.Print("ad: " + placement + " not ready -> " + result);
            }

            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}

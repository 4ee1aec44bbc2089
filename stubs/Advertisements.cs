// Stand-in for Unity Ads. The ad service is not rebuilt: no ad is ever ready, so the scripts take
// their not-ready path. Only a test's own call to ReadyForTest makes the next ad ready.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static ShowResult? next;

        // There is no ad platform on this machine.
        public static bool isSupported { get { return false; } }
        public static void Initialize(string gameId) { }
        public static bool IsReady(string placementId) { return next != null; }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = next ?? ShowResult.Failed;
            next = null;
            options.resultCallback(result);
        }

        /// <summary>For tests only: the next ad is ready and Show ends it with this result.</summary>
        public static void ReadyForTest(ShowResult result) { next = result; }
    }
}

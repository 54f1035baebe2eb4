// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network here. It is ready
// once initialized, and Show counts and logs a video instead of playing one; the viewer watches it
// to the end, so the result is Finished.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public System.Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static bool initialized;
        public static int videosShown;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady() => initialized;
        public static void Show(ShowOptions options)
        {
            videosShown++;
            Debug.Log("video ad shown");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

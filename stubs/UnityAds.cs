// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network here. It is ready
// once initialized, and Show counts and logs a video instead of playing one.
namespace UnityEngine.Advertisements
{
    public class ShowOptions { }

    public static class Advertisement
    {
        public static bool initialized;
        public static int videosShown;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady() => initialized;
        public static void Show()
        {
            videosShown++;
            Debug.Log("video ad shown");
        }
    }
}

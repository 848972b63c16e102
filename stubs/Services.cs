// Plain stand-ins for the services the game calls: Unity Ads (an ad is always ready and always watched to
// the end), Unity Analytics (prints the event's name) and the Standard Assets blur effect (blurs nothing).
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad " + placementId + " watched");
            options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Debug.Log("Analytics " + customEventName);
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour
    {
        public int downsample = 1;
        public float blurSize = 3;
    }
}

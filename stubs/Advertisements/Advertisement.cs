// Stand-in for Unity Ads (UnityEngine.Advertisements): prints what it is asked; no ad is ever ready here,
// so a show ends at once as failed.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Initialize(string appId, bool testMode) { Debug.Log("Advertisement.Initialize(" + appId + ", " + testMode + ")"); }
        public static bool IsReady() { Debug.Log("Advertisement.IsReady() -> false"); return false; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show(" + zoneId + ")");
            options.resultCallback(ShowResult.Failed);
        }
    }
}

// Stand-in for Unity Ads (UnityEngine.Advertisements): prints what it is asked; no ad is ever ready here.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string appId, bool testMode) { Debug.Log("Advertisement.Initialize(" + appId + ", " + testMode + ")"); }
        public static bool IsReady() { Debug.Log("Advertisement.IsReady() -> false"); return false; }
        public static void Show() { Debug.Log("Advertisement.Show()"); }
    }
}

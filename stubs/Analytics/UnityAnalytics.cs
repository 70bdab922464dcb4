// Stand-in for Unity Cloud Analytics (prints what it is given) and the GameCenter namespace src imports.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string appId) { Debug.Log("UnityAnalytics.StartSDK(" + appId + ")"); }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("UnityAnalytics.CustomEvent(" + customEventName + ": " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)) + ")");
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    class GameCenterNamespace { } // the namespace exists only with a type in it
}

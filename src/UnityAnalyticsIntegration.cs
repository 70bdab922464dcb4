/*
 * Starts Unity Analytics and sends a custom event with current stats read from shared singletons
 * on every level-up and every finished run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.SocialPlatforms.GameCenter;


public class UnityAnalyticsIntegration : MonoBehaviour
{
    void Start()
    {
        UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");

        // GameManager.instance and CharacterStats.instance must already exist when Start runs, or
        // subscribing here throws a NullReferenceException.
        GameManager.instance.OnRunEnded += RunEndedEvent;
        CharacterStats.instance.onLevelUp += LevelUpEvent;
    }

    void LevelUpEvent()
    {
        string eventName = "LevelUp";

        IDictionary<string, object> properties = new Dictionary<string, object>();

        // Values are read when the event fires, so they show the stats at that moment.
        properties.Add("Level", CharacterStats.instance.level);
        properties.Add("Thoughness", CharacterStats.instance.skills.thoughness);
        properties.Add("Alchemic", CharacterStats.instance.skills.alchemic);
        properties.Add("Greed", CharacterStats.instance.skills.greed);
        properties.Add("Agility", CharacterStats.instance.skills.agility);
        properties.Add("Will", CharacterStats.instance.skills.will);

        UnityAnalytics.CustomEvent (eventName, properties);
    }

    void RunEndedEvent()
    {
        string eventName = "GameOver";

        IDictionary<string, object> properties = new Dictionary<string, object>();

        // Totals come from TotalStatisticsTracker at the moment the run ends.
        properties.Add("Score", TotalStatisticsTracker.instance.score);
        properties.Add("Coins", TotalStatisticsTracker.instance.coins);
        properties.Add("Revives", TotalStatisticsTracker.instance.revives);

        UnityAnalytics.CustomEvent (eventName, properties);
    }
}

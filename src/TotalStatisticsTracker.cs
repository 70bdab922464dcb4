/*
 * Maintains lifetime totals for eight statistics, each a TotalStat paired with a reader on
 * StatisticsTracker. Awake builds the stats and loads the saved totals. After GameManager reports
 * a game start, LateUpdate refreshes every stat's run value each frame. When a run ends, tracking
 * stops and each run value is added to its total and saved. Properties expose each sum and
 * overwrite the saved total. The instance accessor reuses an existing component or creates one.
 */
using System.Collections.Generic;
using UnityEngine;

public class TotalStatisticsTracker : MonoBehaviour {
    public TotalStat distanceStat;
    public TotalStat coinsStat;
    public TotalStat scoreStat;
    public TotalStat turnsStat;
    public TotalStat revivesStat;
    public TotalStat lineChangesStat;
    public TotalStat alchemyStat;
    public TotalStat stumbleStat;

    private List<TotalStat> totalStats;

    private bool isWorking;

    public float distance {
        get { return distanceStat.value; }
        set { distanceStat.value = value; }
    }

    public float coins {
        get { return coinsStat.value; }
        set { coinsStat.value = value; }
    }

    public float score {
        get { return scoreStat.value; }
        set { scoreStat.value = value; }
    }

    public float turns {
        get { return turnsStat.value; }
        set { turnsStat.value = value; }
    }

    public float revives {
        get { return revivesStat.value; }
        set { revivesStat.value = value; }
    }

    public float lineChanges {
        get { return lineChangesStat.value; }
        set { lineChangesStat.value = value; }
    }

    public float alchemy {
        get { return alchemyStat.value; }
        set { alchemyStat.value = value; }
    }

    public float stumbles {
        get { return stumbleStat.value; }
        set { stumbleStat.value = value; }
    }

    private static TotalStatisticsTracker _instance;
    /// <summary>
    /// Checks the cached instance first, then any tracker in the scene, and otherwise adds the
    /// component to a new GameObject, whose Awake then builds and loads the stats.
    /// </summary>
    public static TotalStatisticsTracker instance {
        get {
            if (_instance != null) return _instance;
            
            _instance = FindObjectOfType<TotalStatisticsTracker>();
            if (_instance != null) return _instance;
            
            var go = new GameObject("TotalStatisticsTracker");
            _instance = go.AddComponent<TotalStatisticsTracker>();
            return _instance;
        }
    }

    private void Awake() {
        isWorking = false;
        // totalStats must exist before LoadStats iterates it.
        InitStats();
        LoadStats();
    }

    private void Start() {
        GameManager.instance.OnGameStarted += EnableTracking;
        GameManager.instance.OnRunEnded += UpdateStats;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so it reads the distance and score StatisticsTracker
    /// already updated this frame.
    /// </summary>
    private void LateUpdate() {
        if (isWorking) {
            foreach (var stat in totalStats) {
                stat.UpdateStatValue();
            }
        }
    }

    /// <summary>
    /// Calling this again replaces every stat with a new one holding zero totals until LoadStats
    /// runs.
    /// </summary>
    public void InitStats() {
        totalStats = new List<TotalStat>();

        distanceStat = new TotalStat("Distance", () => StatisticsTracker.instance.distance);
        totalStats.Add(distanceStat);

        coinsStat = new TotalStat("Coins", () => StatisticsTracker.instance.coinsCollected);
        totalStats.Add(coinsStat);

        scoreStat = new TotalStat("Score", () => StatisticsTracker.instance.score);
        totalStats.Add(scoreStat);

        // Turns sum left and right turns, while line changes sum lane moves. Each reader fetches
        // StatisticsTracker.instance when called.
        turnsStat = new TotalStat("Turns", () => StatisticsTracker.instance.leftTurns + StatisticsTracker.instance.rightTurns);
        totalStats.Add(turnsStat);

        revivesStat = new TotalStat("Revives", () => StatisticsTracker.instance.revives);
        totalStats.Add(revivesStat);

        lineChangesStat = new TotalStat("LineChanges", () => StatisticsTracker.instance.moveLefts + StatisticsTracker.instance.moveRights);
        totalStats.Add(lineChangesStat);

        alchemyStat = new TotalStat("Alchemy", () => StatisticsTracker.instance.collectedIngredientsValue);
        totalStats.Add(alchemyStat);

        stumbleStat = new TotalStat("Stumbles", () => StatisticsTracker.instance.stumbles);
        totalStats.Add(stumbleStat);
    }

    private void UpdateStats() {
        // Stopping first keeps the next LateUpdate from refilling actualValue from
        // StatisticsTracker right after it was folded into the total.
        DisableTracking();
        foreach (var stat in totalStats) {
            stat.UpdateAndSaveStat();
        }
    }

    /// <summary>
    /// Writes the totals only, so run values not yet folded in are not saved.
    /// </summary>
    public void SaveStats() {
        foreach (var stat in totalStats) {
            stat.SaveStatInPrefs();
        }   
    }

    private void LoadStats() {
        foreach (var stat in totalStats) {
            stat.LoadStatFromPrefs();
        }
    }

    private void EnableTracking() {
        isWorking = true;
    }

    private void DisableTracking() {
        isWorking = false;
    }
}

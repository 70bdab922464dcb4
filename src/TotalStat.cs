/*
 * Keeps one lifetime statistic in PlayerPrefs under a key prefixed with "Stats.". totalValue holds
 * the saved total, actualValue holds the current run's value pulled from a provider, and value
 * reports their sum.
 */
using System;
using UnityEngine;

[Serializable]
public class TotalStat {
    private Func<float> valueProvider;

    public float totalValue;
    public float actualValue;

    private string valueKey;

    public TotalStat(string valueKey, Func<float> valueProvider) {
        this.valueKey = "Stats." + valueKey;
        this.valueProvider = valueProvider;
    }

    public float value {
        get { return totalValue + actualValue; }
        // Replaces only the saved total, so reading value back may return more than was set.
        set { totalValue = value; }
    }

    public void UpdateStatValue() {
        if (valueProvider != null) {
            actualValue = valueProvider();
        }
    }

    /// <summary>
    /// Folds the run value into the total before saving. A total of 100 plus a run of 25 saves 125
    /// and clears the run value.
    /// </summary>
    public void UpdateAndSaveStat() {
        totalValue += actualValue;
        actualValue = 0;
        SaveStatInPrefs();
    }

    public void SaveStatInPrefs() {
        PlayerPrefs.SetFloat(valueKey, totalValue);
    }

    public void LoadStatFromPrefs() {
        if (PlayerPrefs.HasKey(valueKey)) {
            totalValue = PlayerPrefs.GetFloat(valueKey);
        } else {
            totalValue = 0;
        }
    }
}

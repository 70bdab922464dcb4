/*
 * Describes one quest: a done value tested by a supplied condition, a reward collected once, and a
 * progress function used for display. Prepare marks it new and clears the other flags, Activate
 * makes it active, and Check completes it once the condition holds.
 */
using System;
using UnityEngine;

public class Quest
{
    public enum Type {
        Run,
        /// <summary>
        /// Persistent is Run's value, so the two cannot be told apart and Total is the only other
        /// value.
        /// </summary>
        Persistent = Run,
        Total
    }

    public string questKey;
    public Type type;
    public QuestReward reward;

    public bool isNew, isActive, isCompleted;

    public int doneValue;
    public Func<int, bool> doneCondition;
    public Func<float> getProgress;
    public Action onPrepare;

    public Quest(
        string nameKey,
        Type type,
        int doneValue,
        Func<int, bool> doneCondition,
        QuestReward reward,
        Func<float> getProgress,
        Action onPrepare = null)
    {
        this.questKey = nameKey;
        this.type = type;

        this.doneValue = doneValue;
        this.doneCondition = doneCondition;

        this.reward = reward;

        this.getProgress = getProgress;
        this.onPrepare = onPrepare;

        isActive = false;
        isNew = false;
        isCompleted = false;
    }

    public void Prepare()
    {
        isNew = true;
        isActive = false;
        isCompleted = false;

        if (onPrepare != null)
            onPrepare();

        // Total quests have TotalStatisticsTracker save its stats when they are prepared.
        if (type == Type.Total)
        {
            TotalStatisticsTracker.instance.SaveStats();
        }
    }

    public void Activate()
    {
        if (!isActive) {
            isActive = true;
            isNew = false;
        }
    }

    public bool Check()
    {
        if (!isCompleted) {
            // The condition receives doneValue. The reward is collected only on the first call
            // that succeeds; later calls return true without collecting again.
            if (doneCondition(doneValue)) {
                isCompleted = true;
                reward.Collect();
                return true;
            }
            else
                return false;
        }

        return true;
    }

    public string GetDescLocaleKey()
    {
        return "quests." + questKey;
    }

    public string GetProgressString()
    {
        int current = (int)getProgress();
        // Progress is truncated and clamped, so 7.8 against a doneValue of 5 shows "5/5".
        current = Mathf.Clamp(current, 0, doneValue);

        return current + "/" + doneValue;
    }
    public float GetNormalized()
    {
        float value = getProgress() / doneValue;
        return Mathf.Clamp01(value);
    }
}

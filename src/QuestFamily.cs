/*
 * Groups the levels of one quest kind, with one Quest per target, and tracks which level is
 * current.
 */
using System.Collections.Generic;
using System;

public class QuestFamily
{
    public int activeQuest;
    public List<Quest> quests;

    /// <summary>
    /// rewardValues is read at each target's position, so it needs at least as many entries. All
    /// levels share the same delegates.
    /// </summary>
    public QuestFamily(string nameKey, Quest.Type type, int[] doneValues, Func<int, bool> doneCondition, QuestReward.Type rewardType, int[] rewardValues, Func<float> getProgress, Action onPrepare = null)
    {
        quests = new List<Quest>();
        activeQuest = 0;

        for (int i = 0; i < doneValues.Length; i++)
        {
            var quest = new Quest(nameKey, type, doneValues[i], doneCondition, new QuestReward(rewardType, rewardValues[i]), getProgress, onPrepare);
            quests.Add(quest);
        }
    }

    // quest
    public Quest GetQuest()
    {
        return quests[activeQuest];
    }

    public void UpgradeQuestLevel()
    {
        activeQuest++;

		// Clamped at the last level: with five levels, upgrading from index 4 stays at 4.
		if (activeQuest >= quests.Count)
		{
			activeQuest = quests.Count - 1;
		}
    }
}

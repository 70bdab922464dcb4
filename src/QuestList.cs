/*
 * Builds the fixed catalogue of quest families, eighteen in all, each with five levels whose
 * targets and rewards are paired by array position. Ten families are Persistent and compare a
 * StatisticsTracker counter. Eight are Total: they compare a TotalStatisticsTracker counter and
 * pass an extra delegate that sets that counter to 0. The list is rebuilt from scratch on every
 * call, so QuestController receives families at level 0 and then applies the saved levels by
 * position.
 */
using System.Collections.Generic;
using System;

public static class QuestList
{
    /// <summary>
    /// The position of each family in the returned list is its identity in saved data.
    /// QuestController stores current quests as these indices and stores family levels as a comma
    /// list in this same order. Inserting, removing or reordering entries therefore shifts which
    /// family a saved index or level refers to, so new families are safest appended before the
    /// return. Every family here gives five targets and five rewards, and the QuestFamily
    /// constructor indexes rewardValues by each target position, so a rewards array shorter than
    /// its targets would throw.
    /// </summary>
    public static List<QuestFamily> GenerateQuests()
    {
        // In each entry, the condition lambda takes an int and compares the tracker counter
        // against it with >=, while the progress lambda reads the same counter. For the gold
        // family at level index 2, the target is 200 and the reward 1000 experience; called with
        // 200, the condition fails for a counter of 199 and passes for 200. Only the alchemy,
        // revivesTotal and alchemyTotal families reward coins, and all others reward experience.
        var quests = new List<QuestFamily>();

        // Collect the coin
        quests.Add(
            new QuestFamily(
                "gold", Quest.Type.Persistent, new int[] { 50, 100, 200, 350, 500 }, 
                x => StatisticsTracker.instance.coinsCollected >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.coinsCollected
            ));

        // Collect alchemy
       quests.Add(
            new QuestFamily(
                "alchemy", Quest.Type.Persistent, new int[] { 5, 15, 30, 50, 100 }, 
                x => StatisticsTracker.instance.collectedIngredientsValue >= x, QuestReward.Type.Coins, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.collectedIngredientsValue
            ));

        // Distance
        quests.Add(
            new QuestFamily(
                "distance", Quest.Type.Persistent, new int[] { 500, 1000, 2500, 5000, 10000 }, 
                x => StatisticsTracker.instance.distance >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.distance
            ));
        // Distance no stumbles
        quests.Add(
            new QuestFamily(
                "distanceNoStumb", Quest.Type.Persistent, new int[] { 250, 500, 1500, 2500, 5000 }, 
                x => StatisticsTracker.instance.distanceNoStumb >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.distanceNoStumb
            ));

        // Score
        quests.Add(
            new QuestFamily(
                "score", Quest.Type.Persistent, new int[] { 2500, 5000, 10000, 25000, 50000 }, 
                x => StatisticsTracker.instance.score >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.score
            ));

        // Distance no revives
        quests.Add(
            new QuestFamily(
                "distanceNoRevive", Quest.Type.Persistent, new int[] { 250, 500, 1500, 2500, 5000 }, 
                x => StatisticsTracker.instance.distanceNoRevive >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.distanceNoRevive
            ));
        // Distance no coins
        quests.Add(
            new QuestFamily(
                "distanceNoCoins", Quest.Type.Persistent, new int[] { 250, 500, 1500, 2500, 5000 }, 
                x => StatisticsTracker.instance.distanceNoCoins >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.distanceNoCoins
            ));
        // Distance no ingredients
        quests.Add(
            new QuestFamily(
                "distanceNoIngredients", Quest.Type.Persistent, new int[] { 250, 500, 1500, 2500, 5000 }, 
                x => StatisticsTracker.instance.distanceNoIngredients >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.distanceNoIngredients
            ));
        // Distance no collectible
        quests.Add(
            new QuestFamily(
                "distanceNoCollect", Quest.Type.Persistent, new int[] { 250, 500, 1500, 2500, 5000 }, 
                x => StatisticsTracker.instance.distanceNoCollect >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.distanceNoCollect 
            ));

        // Total distance
        quests.Add(
            new QuestFamily(
                "distanceTotal", Quest.Type.Total, new int[] { 1000, 5000, 10000, 25000, 50000 }, 
                x => TotalStatisticsTracker.instance.distance >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => TotalStatisticsTracker.instance.distance, 
                () => TotalStatisticsTracker.instance.distance = 0
            ));
        // Total coins
        quests.Add(
            new QuestFamily(
                "coinsTotal", Quest.Type.Total, new int[] { 50, 100, 500, 1000, 10000 }, 
                x => TotalStatisticsTracker.instance.coins >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => TotalStatisticsTracker.instance.coins, 
                () => TotalStatisticsTracker.instance.coins = 0
            ));
        // Total score
        quests.Add(
            new QuestFamily(
                "scoreTotal", Quest.Type.Total, new int[] { 5000, 10000, 50000, 100000, 1000000 }, 
                x => TotalStatisticsTracker.instance.score >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => TotalStatisticsTracker.instance.score, 
                () => TotalStatisticsTracker.instance.score = 0
            ));
        // Total turns
        quests.Add(
            new QuestFamily(
                "turnsTotal", Quest.Type.Total, new int[] { 5, 10, 25, 50, 100 }, 
                x => TotalStatisticsTracker.instance.turns >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => TotalStatisticsTracker.instance.turns, 
                () => TotalStatisticsTracker.instance.turns = 0
            ));
        // Total revives
        quests.Add(
            new QuestFamily(
                "revivesTotal", Quest.Type.Total, new int[] { 3, 5, 10, 15, 25 }, 
                x => TotalStatisticsTracker.instance.revives >= x, QuestReward.Type.Coins, new int[] { 500, 1000, 2000, 2500, 3500 }, 
                () => TotalStatisticsTracker.instance.revives, 
                () => TotalStatisticsTracker.instance.revives = 0
            ));
        // Total line changes
        quests.Add(
            new QuestFamily(
                "lineChangesTotal", Quest.Type.Total, new int[] { 100, 250, 500, 1000, 2500 }, 
                x => TotalStatisticsTracker.instance.lineChanges >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => TotalStatisticsTracker.instance.lineChanges, 
                () => TotalStatisticsTracker.instance.lineChanges = 0
            ));

        // Line changes
        quests.Add(
            new QuestFamily(
                "lineChanges", Quest.Type.Persistent, new int[] { 25, 50, 100, 250, 500 }, 
                x => StatisticsTracker.instance.lineChanges >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => StatisticsTracker.instance.lineChanges
            ));
        // Total alchemy
        quests.Add(
            new QuestFamily(
                "alchemyTotal", Quest.Type.Total, new int[] { 25, 50, 100, 250, 500 }, 
                x => TotalStatisticsTracker.instance.alchemy >= x, QuestReward.Type.Coins, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => TotalStatisticsTracker.instance.alchemy, 
                () => TotalStatisticsTracker.instance.alchemy = 0
                ));
        // Total stumbles
        quests.Add(
            new QuestFamily(
                "stumblesTotal", Quest.Type.Total, new int[] { 10, 25, 50, 75, 100 }, 
                x => TotalStatisticsTracker.instance.stumbles >= x, QuestReward.Type.Exp, new int[] { 100, 500, 1000, 1500, 2500 }, 
                () => TotalStatisticsTracker.instance.stumbles, 
                () => TotalStatisticsTracker.instance.stumbles = 0
            ));

        // Every delegate looks up its tracker instance when it runs rather than when this list is
        // built, so the trackers need not exist yet when GenerateQuests is called. Persistent and
        // Total families are interleaved rather than grouped; for example, lineChanges sits
        // between lineChangesTotal and alchemyTotal, so a family's kind cannot be inferred from
        // its index. The onPrepare delegate is the only one that writes a counter, while the
        // condition and progress delegates only read.
        return quests;
    }
}

/*
 * Carries a reward kind and amount, and applies it to the player when collected.
 */
using System;

public class QuestReward
{
    public enum Type
    {
        Coins,
        Exp
    }

    public Type type;
    public int value;

    public QuestReward(Type rewardType, int rewardValue)
    {
        type = rewardType;
        value = rewardValue;
    }

    public void Collect()
    {
        // Each branch saves right after changing the value.
        if (type == Type.Coins)
        {
            CharacterInventory.instance.numOfCoins += value;
            CharacterInventory.instance.UpdatePlayerPrefs();
        }
        else if (type == Type.Exp)
        {
            CharacterStats.instance.AddExperience(value);
            CharacterStats.instance.SaveStats();
        }
    }
}

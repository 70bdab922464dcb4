/*
 * Shows the three current quests (description, progress, reward) and buys new ones for
 * newQuestsCost coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestsPanel : MonoBehaviour
{
    /// <summary>
    /// Parallel arrays indexed by quest slot; UpdateQuests loops over questDescriptions.Length, so
    /// the other two must be at least that long.
    /// </summary>
    public LocalizedText[] questDescriptions;
    public Text[] questProgress;
    public LocalizedText[] questRewards;
    public Text newQuestsCostText;

    void OnEnable()
    {
        // Refreshes on every show, since progress can change between shows.
        UpdateQuests();
    }

    void Start()
    {
        UpdateQuests(); //Again once the texts' own Awake has cleared their params
    }

    public void BuyNewQuests()
    {
        // When Pay returns false, the quests and texts stay as they are.
        if (!CharacterInventory.instance.Pay(QuestController.instance.newQuestsCost))
            return;
        QuestController.instance.GetNewQuests();
        UpdateQuests();
    }

    void UpdateQuests()
    {
        for (int i = 0; i < questDescriptions.Length; i++)
        {
            Quest quest = QuestController.instance.GetCurrentQuest(i);
            questDescriptions[i].SetParams(new object[] { quest.doneValue });
            questDescriptions[i].LocalizationKeyChange(quest.GetDescLocaleKey());
            questProgress[i].text = quest.GetProgressString();
            questRewards[i].SetParams(new object[] { quest.reward.value });
            // The key comes from the reward type's enum name in lower case; a type named Coins
            // gives "quests.reward.coins".
            questRewards[i].LocalizationKeyChange("quests.reward." + quest.reward.type.ToString().ToLower());
        }
        newQuestsCostText.text = QuestController.instance.newQuestsCost.ToString();
    }
}

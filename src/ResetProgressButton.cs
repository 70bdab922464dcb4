/*
 * Asks for confirmation through a modal. On confirm, it resets character stats, quests, inventory
 * and lifetime statistics, then closes the modal.
 */
using UnityEngine;

public class ResetProgressButton : MonoBehaviour
{
    public void ResetProgress()
    {
        InterfaceManager.instance.ShowModalWithDefaultCancel("modal.reset.headline", "modal.reset.desc", "Reset", () => DeletePrefs());
    }

    public void DeletePrefs()
    {
        CharacterStats.instance.LoadDefaultValues();
        QuestController.instance.ResetQuests();
        CharacterInventory.instance.ResetInventory();
        // Statistics are reinitialised and then saved, so the reset values persist.
        TotalStatisticsTracker.instance.InitStats();
        TotalStatisticsTracker.instance.SaveStats();

        InterfaceManager.instance.CloseModal();
    }
}

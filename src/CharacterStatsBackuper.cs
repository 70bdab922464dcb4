/*
 * Puts a per-run copy of the skills into CharacterStats when a game starts and puts the original
 * Skills object back when it ends. The copy is installed before ApplyBrews runs, so changes made
 * through CharacterStats.instance.skills during the run land on the copy and are dropped by
 * RevertSkills.
 */
using UnityEngine;

public class CharacterStatsBackuper : MonoBehaviour
{
    public Skills runSkills;
    private Skills skillsBackup;

    private void Start()
    {
        GameManager.instance.OnGameStarted += OnStartRun;
        GameManager.instance.OnGameEnded += RevertSkills;
    }

    private void OnStartRun()
    {
        runSkills = new Skills();

        runSkills.thoughness = CharacterStats.instance.skills.thoughness;
        runSkills.alchemic = CharacterStats.instance.skills.alchemic;
        runSkills.greed = CharacterStats.instance.skills.greed;
        runSkills.agility = CharacterStats.instance.skills.agility;
        runSkills.will = CharacterStats.instance.skills.will;

        skillsBackup = CharacterStats.instance.skills;
        CharacterStats.instance.skills = runSkills;
        CharacterInventory.instance.personalEquipment.ApplyBrews();
    }

    private void RevertSkills()
    {
        CharacterStats.instance.skills = skillsBackup;
    }
}

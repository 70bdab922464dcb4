/*
 * Shows the character's level, experience progress, points to spend, the ranks of the two top
 * skills and the SkillItems; spent points are saved, and the assignment is reset for
 * newAssignCost coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanel : MonoBehaviour
{
    public Text levelText;
    public Text progressText;
    public Text pointsText;
    public Text assignCostText;
    public LocalizedText topSkillName;
    public LocalizedText topSkillRank;
    public LocalizedText secondSkillName;
    public LocalizedText secondSkillRank;

    private SkillItem[] skillItems;

    void Awake()
    {
        // Passing true also finds SkillItems on inactive children, so items hidden at Awake still
        // get the callback.
        skillItems = GetComponentsInChildren<SkillItem>(true);
        foreach (var item in skillItems)
        {
            // Each SkillItem calls OnSkillAdded back when a point is added to it.
            item.Init(OnSkillAdded);
        }
    }

    void OnEnable()
    {
        UpdatePanel();
    }

    public void ResetSkills()
    {
        // Pay shows the not-enough notification and returns false when coins fall short, so
        // nothing is reset or redrawn.
        if (!CharacterInventory.instance.Pay(CharacterStats.instance.newAssignCost))
            return;
        CharacterStats.instance.ResetSkillsAssigniation();
        UpdatePanel();
    }

    void OnSkillAdded()
    {
        // The new assignment is saved before the panel redraws from CharacterStats.
        CharacterStats.instance.SaveStats();
        UpdatePanel();
    }

    void UpdatePanel()
    {
        var stats = CharacterStats.instance;
        levelText.text = stats.level.ToString();
        progressText.text = stats.GetProgressString();
        pointsText.text = stats.statPointsToSpend.ToString();
        assignCostText.text = stats.newAssignCost.ToString();
        // Skill names become keys from their lowercased enum name; the ranks come from the rank
        // keys CharacterStats gives.
        topSkillName.LocalizationKeyChange("character.stats." + stats.skills.GetTopSkill().ToString().ToLower());
        topSkillRank.LocalizationKeyChange("character.rank." + stats.GetTopSkillRankKey());
        secondSkillName.LocalizationKeyChange("character.stats." + stats.skills.GetSecondTopSkill().ToString().ToLower());
        secondSkillRank.LocalizationKeyChange("character.rank." + stats.GetSecondTopSkillRankKey());

        foreach (var item in skillItems)
        {
            item.UpdateItem();
        }
    }
}

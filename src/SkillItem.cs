/*
 * Displays one character skill with its localized name, description and level, plus a button that
 * spends one stat point on it. Init wires the button once: first to raise the skill, then to
 * notify the parent. UpdateItem refreshes the level and hides the button when no points remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillItem : MonoBehaviour
{
    public Skills.Type stat;
    public LocalizedText headline;
    public LocalizedText description;
    public Text levelLabel;
    public Button plusButton;
    private readonly string keyPrefix = "character.stats.";

    public void Init(UnityEngine.Events.UnityAction onClickNotify)
    {
        // The key comes from the enum name in lower case. Skills.Type.Agility gives
        // "character.stats.agility" and "character.stats.agilityDesc".
        headline.LocalizationKeyChange(keyPrefix + stat.ToString().ToLower());
        description.LocalizationKeyChange(keyPrefix + stat.ToString().ToLower() + "Desc");
        levelLabel.text = CharacterStats.instance.skills.GetSkillValue(stat).ToString();
        // The skill increase is added before the parent notification.
        plusButton.onClick.AddListener(() => AddStatValue(1));
        plusButton.onClick.AddListener(onClickNotify); //Init parent UI aspects
    }

    public void UpdateItem()
    {
        levelLabel.text = CharacterStats.instance.skills.GetSkillValue(stat).ToString();
        // Zero or negative points disable the button and hide its graphic.
        if (CharacterStats.instance.statPointsToSpend <= 0)
        {
            plusButton.interactable = false;
            plusButton.targetGraphic.gameObject.SetActive(false);
        }
        else
        {
            plusButton.interactable = true;
            plusButton.targetGraphic.gameObject.SetActive(true);
        }
    }

    public void AddStatValue(int val)
    {
        // Fields are passed by ref, so ChangeValueOfStat writes the CharacterStats field directly.
        switch (stat)
        {
            case Skills.Type.Thoughness:
                ChangeValueOfStat(ref CharacterStats.instance.skills.thoughness, val);
                break;
            case Skills.Type.Alchemic:
                ChangeValueOfStat(ref CharacterStats.instance.skills.alchemic, val);
                break;
            case Skills.Type.Greed:
                ChangeValueOfStat(ref CharacterStats.instance.skills.greed, val);
                break;
            case Skills.Type.Agility:
                ChangeValueOfStat(ref CharacterStats.instance.skills.agility, val);
                break;
            case Skills.Type.Will:
                ChangeValueOfStat(ref CharacterStats.instance.skills.will, val);
                break;
        }
    }

    private void ChangeValueOfStat(ref int stat, int val)
    {
        // Applies only when enough points remain. A skill never drops below 1, and the pool
        // changes by the actual change. With 2 points, raising 3 to 4 leaves 1 point. Lowering 1
        // by one clamps back to 1 and refunds nothing.
        if (CharacterStats.instance.statPointsToSpend >= val)
        {
            var backupVal = stat;
            stat += val;
            stat = Mathf.Clamp(stat, 1, int.MaxValue);
            CharacterStats.instance.statPointsToSpend += (backupVal - stat); //Add real amount takes after clamp, it will prevent casting exploit
        }
    }

}

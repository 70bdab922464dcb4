/*
 * Holds the player's lasting progression: five skill values, level, experience and unspent stat
 * points. These are read from PlayerPrefs in Awake and written back by SaveStats. Experience from
 * AddExperience can raise several levels at once, and each level grants a stat point and fires
 * onLevelUp. Skills are copied when a game starts and that copy is put back when it ends and
 * before the quit-time save, so in-run changes are not saved. The remaining methods turn skill
 * values into gameplay numbers such as hit points, coin rolls, revive prices, trap avoidance and
 * tonic timing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
    public Skills skills;
    public System.Action onLevelUp;

    public int newAssignCost = 250;

    public int level {
        get;
        private set;
    }
    public int exp {
        get;
        private set;
    }
    public int expToNextLevel {
        get;
        private set;
    }
    public int statPointsToSpend {
        get;
        set;
    }

    private Skills backupSkills;
    private float scallingSpeed;


    private static CharacterStats _instance;
    /// <summary>
    /// Finds the singleton in three steps: the cached reference, then a scene search, and only if
    /// both fail a new GameObject carrying this component.
    /// </summary>
    public static CharacterStats instance
    {
        get
        {
            if (_instance != null)
                return _instance;

            _instance = FindObjectOfType<CharacterStats>();

            if (_instance != null)
                return _instance;

            GameObject go = new GameObject("CharacterStats");
            _instance = go.AddComponent<CharacterStats>();
            _instance.skills = new Skills();
            return _instance;
        }
    }

    /// <summary>
    /// SaveStats and LoadStats must use the same keys, or saved progress is not found on the next
    /// launch.
    /// </summary>
    private readonly string statsPrefsKey = "characterStats";
    private readonly string levelPrefsKey = "characterLevel";
    private readonly string expPrefsKey = "characterExp";
    private readonly string pointsPrefsKey = "characterPoints";

    /// <summary>
    /// Skills must exist before LoadStats writes into it. backupSkills starts as the same object,
    /// not a copy, until BackupStats makes one. expToNextLevel is recomputed here because a level
    /// loaded from PlayerPrefs does not set it.
    /// </summary>
    private void Awake()
    {
        skills = new Skills();

        LoadStats();
        backupSkills = skills;

        expToNextLevel = CalcExpToNextLevel(level);
    }

    private void Start()
    {
        // GetScalingSpeed subtracts the agility bonus from this base value.
        scallingSpeed = DifficultyScaler.instance.initScallingSpeed;
        GameManager.instance.OnGameStarted += BackupStats;
        GameManager.instance.OnGameEnded += RevertStats;
    }


    private void OnApplicationQuit()
    {
        // Reverting first drops skill changes from a run still in progress, so the save holds the
        // values from before the run.
        RevertStats();
        SaveStats();
    }


    public void AddExperience(int amount)
    {
        // The gain may cross several thresholds; CheckForLevelUp keeps levelling until the
        // remainder is below the next one.
        exp += amount;
        CheckForLevelUp();
    }
    public void LevelUpToghness()
    {
        skills.thoughness++;
    }
    public void LevelUpAlchemic()
    {
        skills.alchemic++;
    }
    public void LevelUpGreed()
    {
        skills.greed++;
    }
    public void LevelUpAgility()
    {
        skills.agility++;
    }
    public void LevelUpWill()
    {
        skills.will++;
    }
    public string GetProgressString()
    {
        return exp + "/" + expToNextLevel;
    }
    public string GetSecondTopSkillRankKey()
    {
        return GetRankKey(skills.GetSecondTopSkillValue());
    }
    public string GetTopSkillRankKey()
    {
        return GetRankKey(skills.GetTopSkillValue());
    }
    public string GetRankKey(int rankValue)
    {
        // Every three points is one rank, clamped to 1–5: values 1–3 give "1", 7 gives (6/3)+1 =
        // "3", and anything from 13 up gives "5".
        int rank = ((rankValue - 1) / 3) + 1;
        rank = Mathf.Clamp(rank, 1, 5);
        return rank.ToString();
    }
    public void ResetSkillsAssigniation()
    {
        // Skills go back to 1 and points to 3, plus one point per level gained, so a level 4
        // character gets 3 + 3 = 6 points to spend again.
        LoadDefaultStats();
        LoadDefaultPoints();
        statPointsToSpend += level - 1;
        SaveStats();
    }
    public void SaveStats()
    {
        // Writes the skills as one comma-separated string in the order thoughness, alchemic,
        // greed, agility, will; LoadStats reads them back by position, so both orders must match.
        string saveString = string.Empty;
        saveString += skills.thoughness + ",";
        saveString += skills.alchemic + ",";
        saveString += skills.greed + ",";
        saveString += skills.agility + ",";
        saveString += skills.will;

        PlayerPrefs.SetString(statsPrefsKey, saveString);
        PlayerPrefs.SetString(levelPrefsKey, level.ToString());
        PlayerPrefs.SetString(expPrefsKey, exp.ToString());
        PlayerPrefs.SetString(pointsPrefsKey, statPointsToSpend.ToString());
    }
    public void LoadDefaultValues()
    {
        LoadDefaultExp();
        LoadDefaultLevel();
        LoadDefaultPoints();
        LoadDefaultStats();
    }
    public void LoadStats()
    {
        // A missing key falls back to its own default without affecting the others. int.Parse
        // throws on text that is not a number, and the skills string needs at least five parts.
        if (PlayerPrefs.HasKey(statsPrefsKey))
        {
            string saveString = PlayerPrefs.GetString(statsPrefsKey);
            string[] skillsValues = saveString.Split(',');
            skills.thoughness = int.Parse(skillsValues[0]);
            skills.alchemic = int.Parse(skillsValues[1]);
            skills.greed = int.Parse(skillsValues[2]);
            skills.agility = int.Parse(skillsValues[3]);
            skills.will = int.Parse(skillsValues[4]);

        }
        else
            LoadDefaultStats();


        if (PlayerPrefs.HasKey(levelPrefsKey))
        {
            string value = PlayerPrefs.GetString(levelPrefsKey);
            level = int.Parse(value);
        }
        else
            LoadDefaultLevel();

        if (PlayerPrefs.HasKey(expPrefsKey))
        {
            string value = PlayerPrefs.GetString(expPrefsKey);
            exp = int.Parse(value);
        }
        else
            LoadDefaultExp();

        if (PlayerPrefs.HasKey(pointsPrefsKey))
        {
            string value = PlayerPrefs.GetString(pointsPrefsKey);
            statPointsToSpend = int.Parse(value);
        }
        else
            LoadDefaultPoints();
    }
    void LoadDefaultStats()
    {
        skills.thoughness = 1;
        skills.alchemic = 1;
        skills.greed = 1;
        skills.agility = 1;
        skills.will = 1;
    }
    void LoadDefaultExp()
    {
        exp = 0;
    }
    void LoadDefaultLevel()
    {
        // Setting the level here also sets the threshold, which the loaded-level branch of
        // LoadStats leaves to Awake.
        level = 1;
        expToNextLevel = CalcExpToNextLevel(level);
    }
    void LoadDefaultPoints()
    {
        statPointsToSpend = 3;
    }
    private void BackupStats()
    {
        // A new object with each value copied, so later changes to skills do not reach the backup.
        // ApplyBrews runs after the copy is taken, so nothing it changes is in the backup.
        backupSkills = new Skills();

        backupSkills.thoughness = skills.thoughness;
        backupSkills.alchemic = skills.alchemic;
        backupSkills.greed = skills.greed;
        backupSkills.agility = skills.agility;
        backupSkills.will = skills.will;
        CharacterInventory.instance.personalEquipment.ApplyBrews();
    }

    private void RevertStats()
    {
        // Assigns the reference rather than copying values, so skills and backupSkills are the
        // same object until the next BackupStats.
        skills = backupSkills;
    }

    private void CheckForLevelUp()
    {
        // Example: level 1, threshold 300, exp 1000 → level 2 with 700 left (threshold 600) →
        // level 3 with 100 left (threshold 1000).
        while (exp >= expToNextLevel)
            IncreaseLevel();
    }
    private void IncreaseLevel()
    {
        // Runs once per level gained, so a multi-level jump queues one notification and level-up
        // sound per level.
        InterfaceManager.instance.ShowNotfication(
            "character.level.increase",
            () => {
                SoundManager.instance.Play("LevelUp", 0.15f);
            },
            2f
        );

        level++;
        exp -= expToNextLevel;
        expToNextLevel = CalcExpToNextLevel(level);
        statPointsToSpend++;

        if (onLevelUp != null)
            onLevelUp();
    }
    private int CalcExpToNextLevel(int currentLevel)
    {
        // Adds up (k+1)*100 for k from 0 to currentLevel: level 1 needs 200 + 100 = 300, level 2
        // needs 300 + 300 = 600, level 3 needs 1000.
        if(currentLevel == 0)
            return 100;
        return (((currentLevel + 1) * 100) + CalcExpToNextLevel(currentLevel - 1));
    }

    public int GetStartingHitPoints()
    {
        // Integer division: thoughness 1 gives 1 hit point, 4 gives 3, 5 gives 3.
        return (instance.skills.thoughness / 2) + 1;
    }

    /// <summary>
    /// Keeps only entries whose requiredAlchemyLevel is at most the alchemic skill and scales their
    /// chances to add up to 1. Entries are copied so baseList chances stay unchanged; eligible
    /// chances 2 and 6 become 0.25 and 0.75.
    /// </summary>
    public void GetPossibleCollectiblesList(out List<CollectiblePrefabWithChance> list, List<CollectiblePrefabWithChance> baseList)
    {
        float normalize = 0;
        list = new List<CollectiblePrefabWithChance>();

        foreach (CollectiblePrefabWithChance pair in baseList)
        {
            if (pair.requiredAlchemyLevel <= this.skills.alchemic) {
                list.Add(new CollectiblePrefabWithChance { prefab = pair.prefab, requiredAlchemyLevel = pair.requiredAlchemyLevel, chance = pair.chance });
                normalize += pair.chance;
            }
        }
        foreach (CollectiblePrefabWithChance pair in list)
        {
            pair.chance /= normalize;
        }
    }

    public float GetMasterChanceForIngredient()
    {
        // Rises 0.08 per point up to 0.85 at alchemic 10, where the over-level branch continues
        // from the same value.
        if (skills.alchemic <= 10) {
            return 0.05f + skills.alchemic * 0.08f;
        } else {
            return 0.85f + GetMasterChanceForIngredientOverlevel(skills.alchemic - 10);
        }
    }

    private float GetMasterChanceForIngredientOverlevel(int level)
    {
        // Level 1 gives 0.0375, and each further level closes a quarter of the gap to 0.15 (level
        // 2: 0.0375 + 0.1125 × 0.25 = 0.065625), so the total approaches 1.0 without reaching it.
        const float initialPoint = 0.1875f;

        if (level == 1)
            return initialPoint * 0.2f;

        float previousLevel = GetMasterChanceForIngredientOverlevel(level - 1);
        return previousLevel + (0.15f - previousLevel) * 0.25f;
    }

    public int GetRessPrice(int previousResses)
    {
        // Doubles with each earlier revive, minus greed/2 in integer steps, never below 1: 3
        // earlier revives and greed 5 give 8 − 2 = 6.
        int value = (int)Mathf.Pow(2, previousResses);
        value -= skills.greed / 2;
        value = Mathf.Clamp(value, 1, int.MaxValue);

        return value;
    }
    public int GetReviveDiscount()
    {
        int greed = instance.skills.greed;

        // 50 for every full 5 greed, capped at 200: greed 12 gives 100, and greed 20 or more gives
        // 200.
        int value = Mathf.FloorToInt(greed / 5f) * 50;
        value = Mathf.Clamp(value, 0, 200);

        return value;
    }

    public int GetRandomNumberOfCoins()
    {
        int greed = instance.skills.greed;
        // The int overload of Random.Range excludes the maximum, so the result is in [minAdd,
        // 2·minAdd); greed 1 is raised to 2 and yields 2 or 3.
        int minAdd = Mathf.Clamp(greed, 2, 25);

        int maxAdd = minAdd * 2;

        return Random.Range(minAdd, maxAdd);
    }

    public float GetScalingSpeed()
    {
        // Each agility point above 1 slows difficulty growth by 0.002: agility 6 turns 0.05 into
        // 0.04.
        return scallingSpeed - (skills.agility - 1) * 0.002f;
    }

    public bool TryAvoiding(GameObject trap)
    {
        // Avoidance chance is 3% per point of agility for physical traps or will for non-physical
        // ones, capped at 90%; any other tag is never avoided.
        if (trap.tag == "PhysicalTrap") {
            float rand = Random.value;
            float chance = skills.agility * 0.03f;
            chance = Mathf.Clamp(chance, 0, .9f);

            return (rand <= chance);
        }
        if (trap.tag == "NonphysicalTrap") {
            float rand = Random.value;
            float chance = skills.will * 0.03f;
            chance = Mathf.Clamp(chance, 0, .9f);

            return (rand <= chance);
        }
        return false;
    }

    public float GetTonicCooldown(float basicCooldown)
    {
        // 5% shorter per point of will, capped at half: will 4 turns 10 s into 8 s.
        float damageReduction = skills.will * 0.05f;
        damageReduction = Mathf.Clamp(damageReduction, 0, 0.5f);

        return basicCooldown - basicCooldown * damageReduction;
    }
    public float GetTonicTime(float basicTime)
    {
        // Not capped: each point of will adds 5% of the base time, so will 4 turns 10 s into 12 s.
        return basicTime + basicTime * skills.will * 0.05f;
    }
}

/*
 * Picks random collectible prefabs by weighted chance. Start normalizes each list so its chances
 * sum to 1, and the pickers walk cumulative sums against a random number. Ingredient picks use
 * only the subset that CharacterStats returns for the current alchemic skill, and that subset is
 * rebuilt whenever the skill changes. GetRandomCollectible instantiates a goldholder three times
 * in four and an ingredient otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectiblePlacer : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so that other components can reach it from their own Start.
    /// </summary>
    public static CollectiblePlacer instance;

    public List<CollectiblePrefabWithChance> goldholderPrefabs;
    public List<CollectiblePrefabWithChance> ingredientPrefabs;

    // Cache possible ingredients to not drain performance on recalculating this every one collectible
    private List<CollectiblePrefabWithChance> possibleIngredientPrefabs;
    private int previousAlchemy;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        NormalizeChance(goldholderPrefabs);
        NormalizeChance(ingredientPrefabs);

        // The filtered list is not renormalized here. If its chances sum to less than 1, the final
        // fallback in GetRandomIngredient gives the last entry the remaining probability.
        CharacterStats.instance.GetPossibleCollectiblesList(out possibleIngredientPrefabs, ingredientPrefabs);
        previousAlchemy = CharacterStats.instance.skills.alchemic;

    }

    // Update is called once per frame
    void Update()
    {
        AlchemicChanged();
    }

    public GameObject GetRandomIngredient()
    {
        // Example: with chances 0.5, 0.3 and 0.2, an rnd of 0.65 passes the first running sum of
        // 0.5 and stops at 0.8, so the second prefab is returned.
        float rnd = UnityEngine.Random.Range(0f, 1f);
        float sumChance = 0;
        for (int i = 0; i < possibleIngredientPrefabs.Count; i++)
        {
            sumChance += possibleIngredientPrefabs[i].chance;
            if (rnd < sumChance)
                return possibleIngredientPrefabs[i].prefab;
        }

        // This is reached when rnd is not below the final sum, for example when it is exactly 1 or
        // the sum falls short by rounding. An empty list has no last entry.
        return possibleIngredientPrefabs[possibleIngredientPrefabs.Count - 1].prefab;
    }



    public GameObject GetRandomGoldholder()
    {
        float rnd = UnityEngine.Random.Range(0f, 1f);
        float sumChance = 0;

        for (int i = 0; i < goldholderPrefabs.Count; i++)
        {
            sumChance += goldholderPrefabs[i].chance;
            if (rnd < sumChance)
                return goldholderPrefabs[i].prefab;
        }

        return goldholderPrefabs[goldholderPrefabs.Count - 1].prefab;
    }


    public GameObject GetRandomCollectible()
    {
        float rnd = UnityEngine.Random.value;
        // A value below 0.75 gives a goldholder, otherwise an ingredient.
        if (rnd < 0.75f)
            return (GameObject)Instantiate(GetRandomGoldholder());
        else
            return (GameObject)Instantiate(GetRandomIngredient());
    }

    /// <summary>
    /// Polled each frame so the cached ingredient list follows skill changes without rebuilding it
    /// on every pick.
    /// </summary>
    void AlchemicChanged()
    {
        if (CharacterStats.instance.skills.alchemic != previousAlchemy)
        {
            CharacterStats.instance.GetPossibleCollectiblesList(out possibleIngredientPrefabs, ingredientPrefabs);
            previousAlchemy = CharacterStats.instance.skills.alchemic;
        }
    }

    /// <summary>
    /// Divides each chance by the list's total, in place, on the shared serialized objects. For
    /// example, 2, 1 and 1 become 0.5, 0.25 and 0.25, and a second call leaves them unchanged.
    /// </summary>
    void NormalizeChance(List<CollectiblePrefabWithChance> list)
    {
        float sum = 0;
        foreach (CollectiblePrefabWithChance cpwc in list)
            sum += cpwc.chance;
        foreach (CollectiblePrefabWithChance cpwc in list)
            cpwc.chance = cpwc.chance / sum;
    }
}

[System.Serializable]
public class CollectiblePrefabWithChance
{
    public GameObject prefab;
    public int requiredAlchemyLevel;
    public float chance;
}

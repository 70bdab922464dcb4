/*
 * Scene-wide recipe list, found lazily through Instance, reordered on Start so known recipes come
 * first with each group by ascending required level, and searched by potion type name.
 */
using System.Collections.Generic;
using UnityEngine;

public class CookBook : MonoBehaviour
{
    public List<Potion> recipes;

    private static CookBook _instance;
    public static CookBook Instance
    {
        get
        {
            // Searches the scene once; if no CookBook exists it stays null and the next call
            // searches again.
            if(_instance == null)
                _instance = FindObjectOfType<CookBook>();
            return _instance;
        }
    }

    private void Start()
    {
        SortRecipes();
    }

    private void SortRecipes()
    {
        List<Potion> knownPotions = new List<Potion>();
        List<Potion> unknownPotions = new List<Potion>();

        foreach(var potion in recipes)
        {
            if(potion.recipe.Known == true)
                knownPotions.Add(potion);
            else
                unknownPotions.Add(potion);
        }

        // Example: known levels 3 and 1 plus an unknown level 0 give the order 1, 3, 0.
        knownPotions.Sort((x, y) => x.recipe.requiredLevel.CompareTo(y.recipe.requiredLevel));
        unknownPotions.Sort((x, y) => x.recipe.requiredLevel.CompareTo(y.recipe.requiredLevel));

        recipes = new List<Potion>();
        foreach (var potion in knownPotions)
            recipes.Add(potion);
        foreach (var potion in unknownPotions)
            recipes.Add(potion);
    }

    //find potion based on given potion type name
    public Potion FindPotion(string potionTypeName)
    {
        // Linear scan returning the first exact, case-sensitive match, or null if none matches.
        foreach(var potion in recipes)
            if (potion.potionBaseClass == potionTypeName)
                return potion;

        return null;
    }
}

/*
 * Serializable recipe holding the required ingredients, a level threshold and the known flags.
 */
using System.Collections.Generic;

[System.Serializable]
public class Recipe
{
    public List<IngredientWithQuantity> requirements = null;
    public int requiredLevel = 0;
    bool known = false;
    bool reserched = false;

    public Recipe() {}
    public Recipe(Recipe other)
    {        
        // Copies into a new list; the known and reserched flags are not copied.
        requirements = new List<IngredientWithQuantity>(other.requirements);
        requiredLevel = other.requiredLevel;
    }

    public bool Known
    {
        get
        {
            // Also known once the player's level reaches requiredLevel. The setter changes only
            // known.
            if (known || reserched)
                return true;
            if (CharacterStats.instance.level >= requiredLevel)
                return true;
            return false;
        }
        set
        {
            known = value; 
        }
    }
}

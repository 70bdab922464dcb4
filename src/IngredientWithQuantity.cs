/*
 * Serializable pair of an ingredient type and how many are needed; the quantity defaults to one
 * when built empty.
 */
using System;

[Serializable]
public class IngredientWithQuantity
{
    public IngredientType ingredientType;
    public int quantity = 1;

    public IngredientWithQuantity()
    {
        
    }

    public IngredientWithQuantity(IngredientType type, int quantity)
    {
        ingredientType = type;
        this.quantity = quantity;
    }
}

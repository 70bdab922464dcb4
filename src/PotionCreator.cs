/*
 * Crafts potions against the shared CharacterInventory. A potion is made either from held
 * ingredients or by paying coins for the shortfall. Both routes end in CreatePotion, which
 * subtracts the full recipe from the pocket, instantiates the class the template names, and adds
 * one copy to the inventory. Prices come from fixed per-unit values for each ingredient type.
 */
using System;
using UnityEngine;

public class PotionCreator
{
    public PotionCreator()
    {
    }

    public static bool TryCreatingPotion(Potion potion)
    {
        if (!CheckIngredientsAvailability(potion))
            return false;
        CreatePotion(potion);
        return true;
    }

    public static bool TryBuyingPotion(Potion potion)
    {
        // The price covers only the shortfall. CreatePotion then subtracts the full amounts,
        // clamped at zero, so held units are used up and missing ones are paid for. Example: need
        // 3 Erryt, hold 1, price 2×10=20, and the pocket ends at 0.
        int price = GetValueOfMissingIngredients(potion.recipe);
        if (CharacterInventory.instance.numOfCoins >= price)
        {
            CharacterInventory.instance.TakeCoins(price);
            PotionCreator.CreatePotion(potion);
            return true;
        }
        return false;
    }

    public static bool CheckIngredientsAvailability(Potion potion)
    {  
        foreach(IngredientWithQuantity iwq in potion.recipe.requirements)
        {
            if (CharacterInventory.instance.CheckIngredientAvaibility(iwq) == false)
                return false;
        }
        return true;
    }

    public static int GetValueOfMissingIngredients(Recipe recipe)
    {
        int valueOfMissingIngredients = 0;
        for(int i=0; i < recipe.requirements.Count; ++i )
        {
            // Requirements that pass the availability check add nothing to the price.
            if (CharacterInventory.instance.CheckIngredientAvaibility(recipe.requirements[i]) == false)
            {
                //value of difference between requirement and avaible ingredient
                int quantityDifference = 
                    recipe.requirements[i].quantity 
                        - (CharacterInventory.instance.ingredientsPocket.Find(
                                    x => x.ingredientType == recipe.requirements[i].ingredientType)).quantity;

                valueOfMissingIngredients += GetValueOfIngredient(
                                                        new IngredientWithQuantity(
                                                            recipe.requirements[i].ingredientType,
                                                            quantityDifference));
            }            
        }
        return valueOfMissingIngredients;
    }

    public static int GetValueOfRequiredIngredients(Recipe recipe)
    {
        int valueOfRequiredIngredients = 0;
        for (int i = 0; i < recipe.requirements.Count; ++i)
        {
            valueOfRequiredIngredients += GetValueOfIngredient(recipe.requirements[i]);
        }
        return valueOfRequiredIngredients;
    }

    static int GetValueOfIngredient(IngredientWithQuantity iwq)
    {
        // Per-unit values run from 10 to 50, so for example 3 Kiryt cost 90. Types without a case
        // are worth 0.
        switch (iwq.ingredientType)
        {
            case IngredientType.Erryt:              return 10 * iwq.quantity;
            case IngredientType.Aurum:              return 20 * iwq.quantity;
            case IngredientType.Kiryt:              return 30 * iwq.quantity;
            case IngredientType.Tyzon:              return 40 * iwq.quantity;
            case IngredientType.Nucifera:           return 50 * iwq.quantity;

        }
        return 0;
    }

    static void CreatePotion(Potion potion)
    {
        RemoveIngredientsFromInventory(potion);
        // potionBaseClass must name a Potion subtype that Type.GetType can resolve and that has a
        // public parameterless constructor. The template's data is then copied onto the new
        // instance.
        Type type = Type.GetType(potion.potionBaseClass);
        Potion newPotion = (Potion)Activator.CreateInstance(type);
        newPotion.CopyFrom(potion);
        CharacterInventory.instance.addItem(newPotion, 1);
    }

    static void RemoveIngredientsFromInventory(Potion potion)
    {
        foreach(IngredientWithQuantity iwq in potion.recipe.requirements)
        {
            // The pocket is indexed by the enum's integer value, so its order must match
            // IngredientType, and results are clamped to 0–999.
            CharacterInventory.instance.ingredientsPocket[(int)iwq.ingredientType].quantity -= iwq.quantity;
            CharacterInventory.instance.ingredientsPocket[(int)iwq.ingredientType].quantity =
                    Mathf.Clamp(CharacterInventory.instance.ingredientsPocket[(int)iwq.ingredientType].quantity, 0, 999);
        }
    }
}

/*
 * Shows one ingredient with its quantity and icon. Both are dimmed, and the quantity turns red,
 * when the inventory cannot cover that quantity.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngridientItem : MonoBehaviour
{
    public Text quantity;
    public Image icon;

    public void Init(IngredientWithQuantity ingredientWithQuantity)
    {
        quantity.text = ingredientWithQuantity.quantity.ToString();
        // The icon is loaded from Resources by the enum's integer value, so ingredient type 3
        // loads "IngredientIcons/Ing3".
        icon.sprite = Resources.Load<Sprite>("IngredientIcons/Ing" + ((int)ingredientWithQuantity.ingredientType));

        if (!CharacterInventory.instance.CheckIngredientAvaibility(ingredientWithQuantity))
        {
            quantity.color = new Color(1f, 0f, 0f, 0.5f);
            icon.color = new Color(1f, 1f, 1f, 0.5f);
        }
        else
        {
            quantity.color = Color.black;
            icon.color = Color.white;
        }
    }
}

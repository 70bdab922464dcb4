/*
 * Fills one alchemy recipe row from a Potion: its name and icons, one ingredient entry per recipe
 * requirement, and a mix button. If the inventory already holds every ingredient, the button mixes
 * the potion. Otherwise it buys the missing ingredients, showing the price from PotionCreator and
 * turning it red when the player's coins fall short. A recipe above the character's alchemic skill
 * swaps the row for a locked overlay. After a successful mix or purchase, the enclosing
 * AlchemyPanel rebuilds its list.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlchemyItem : MonoBehaviour
{
    [Header("Graphic elements")]
    public Image potionIcon;
    public Image liquidIcon;
    public LocalizedText potionName;
    public LocalizedText potionDesc;
    public Button mixButton;
    public GameObject regularItem;
    public GameObject lockedOverlay;
    public Text lockedText;
    public GameObject buyoutPriceTag;

    [Header("Ingredients")]
    public RectTransform ingredientsList;
    public GameObject ingredientPrefab;

    private AlchemyPanel parent;

    public void Init(Potion p)
    {
        // Cached for the button listeners, which ask the panel to rebuild its list after a potion
        // is made.
        parent = GetComponentInParent<AlchemyPanel>();

        ShowPotionNameAndIcon(p);
        ShowRequiredIngredients(p);
        ShowBuyoutOption(p);
        ShowRequiredLevelOverlay(p);
    }

    void ShowPotionNameAndIcon(Potion p)
    {
        potionIcon.sprite = p.icon;
        liquidIcon.sprite = p.liquidIcon;
        liquidIcon.color = p.tint;

        // Defence potions get their strength appended, so base class "X" with strength 2 uses key
        // "menu.alchemy.potionName.X.2". Other types use the bare base-class key.
        string nameKey = "menu.alchemy.potionName." + p.potionBaseClass;
        if (p.subtype == PotionType.Defence)
            nameKey += "." + p.strength; //Add strenght to name key
        potionName.LocalizationKeyChange(nameKey);
        // Only defence descriptions receive the strength as a format parameter, and it is set
        // before the key change.
        if (p.subtype == PotionType.Defence)
            potionDesc.SetParams(new object[] { p.strength });
        potionDesc.LocalizationKeyChange("menu.alchemy.potionDescription." + p.potionBaseClass);
    }

    void ShowRequiredIngredients(Potion p)
    {
        // Each requirement gets its own entry, which dims itself when the inventory lacks that
        // quantity.
        foreach (var req in p.recipe.requirements)
        {
            var go = (GameObject)Instantiate(ingredientPrefab);
            go.GetComponent<IngridientItem>().Init(req);
            go.transform.SetParent(ingredientsList); //Assign to parent
            go.transform.localScale = Vector3.one; //Easy way to fix scaling problem
        }
    }

    void ShowBuyoutOption(Potion p)
    {
        // The listener is chosen once, here. It does not re-check availability when clicked.
        if (PotionCreator.CheckIngredientsAvailability(p))
        {
            buyoutPriceTag.SetActive(false);
            mixButton.onClick.AddListener(() =>
            {
                if (PotionCreator.TryCreatingPotion(p))
                {
                    InterfaceManager.instance.ShowNotfication("menu.alchemy.created");
                    parent.UpdateAlchemyList();
                }
            });
        }
        else
        {
            buyoutPriceTag.SetActive(true);
            var price = PotionCreator.GetValueOfMissingIngredients(p.recipe);
            var priceText = buyoutPriceTag.GetComponentInChildren<Text>();
            priceText.text = price.ToString();
            // The red price is only a warning. The buy attempt still runs and reports failure with
            // a notification.
            if (CharacterInventory.instance.numOfCoins < price)
            {
                priceText.color = Color.red;
            }
            mixButton.onClick.AddListener(() =>
            {
                if (PotionCreator.TryBuyingPotion(p))
                {
                    InterfaceManager.instance.ShowNotfication("menu.alchemy.created");
                    parent.UpdateAlchemyList();
                }
                else
                {
                    InterfaceManager.instance.ShowNotfication("menu.alchemy.notenough");
                }
            });
        }
    }

    void ShowRequiredLevelOverlay(Potion p)
    {
        // Locks only when the required level exceeds the skill, so an equal level unlocks. The
        // required level is appended to the text already in lockedText.
        if (p.recipe.requiredLevel > CharacterStats.instance.skills.alchemic)
        {
            //Handle UI elements
            regularItem.gameObject.SetActive(false);
            lockedOverlay.gameObject.SetActive(true);
            lockedText.text += " " + p.recipe.requiredLevel.ToString();
        }
        else
        {
            //No special handling
            lockedOverlay.gameObject.SetActive(false);
        }
    }

}

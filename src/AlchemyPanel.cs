/*
 * Lists the CookBook's recipes (known first, by required level) as AlchemyItems each time the
 * panel is shown and after each mix, and refreshes the coins and ingredients breakdown.
 */
using UnityEngine;

public class AlchemyPanel : MonoBehaviour
{
    public RectTransform alchemyList;
    public GameObject alchemyItemPrefab;
    public IngredientsBreakdown ingredientsBreakdown;

    void OnEnable()
    {
        UpdateAlchemyList();
    }

    public void UpdateAlchemyList()
    {
        for (int i = alchemyList.childCount - 1; i >= 0; i--)
        {
            Destroy(alchemyList.GetChild(i).gameObject);
        }

        foreach (var potion in CookBook.Instance.recipes)
        {
            var go = alchemyList.PlacePrefabAsChild(alchemyItemPrefab, false);
            go.transform.localScale = Vector3.one;
            var item = go.GetComponent<AlchemyItem>();
            item.Init(potion);
            item.mixButton.name = "Mix." + potion.potionBaseClass + "." + potion.strength;
        }
        ingredientsBreakdown.Refreash();
    }
}

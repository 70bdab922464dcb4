/*
 * Rebuilds a list showing the player's coins and pocketed ingredients. It runs once at start and
 * again each time the enclosing Panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngredientsBreakdown : MonoBehaviour
{
    public GameObject ingredientPrefab;

    // Use this for initialization
    void Start()
    {
        Refreash();
        GetComponentInParent<Panel>().OnShow += Refreash;
    }

    public void Refreash()
    {
        // Child 0 is the coin entry and is reused. Every later child is an ingredient entry from
        // an earlier refresh. Destroy is deferred to the end of the frame, so childCount stays
        // stable during the loop.
        for (int i = 1; i < transform.childCount; i++) //Start from 1, because we need to keep money
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        // Writes to the first Text under the coin entry, counting inactive ones.
        transform.GetChild(0).GetComponentsInChildren<Text>(true)[0].text = CharacterInventory.instance.numOfCoins.ToString(); 

        foreach (var ing in CharacterInventory.instance.ingredientsPocket)
        {
            var go = (GameObject)Instantiate(ingredientPrefab);
            go.transform.SetParent(this.transform);
            go.transform.SetAsLastSibling();
            go.transform.localScale = Vector3.one;
            go.GetComponent<IngridientItem>().Init(ing);
        }
    }
}

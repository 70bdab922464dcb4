using UnityEngine;

public class TutorialRunStart : MonoBehaviour
{
    public void StartRun()
    {
        if (CharacterInventory.instance.personalEquipment.tonic != null)
        {
            CharacterInventory.instance.addItem(CharacterInventory.instance.personalEquipment.tonic, 1);
        }

        Item_LesserShieldingTonic t = new Item_LesserShieldingTonic();
        t.CopyFrom(CookBook.Instance.recipes.Find(x => x.potionBaseClass == "Item_LesserShieldingTonic"));
        CharacterInventory.instance.personalEquipment.tonic = t;
        GameManager.instance.StartGame();
    }
}

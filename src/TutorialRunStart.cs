/*
 * Starts the tutorial run with a fresh lesser shielding tonic equipped. Any tonic already equipped
 * goes back to the bag first, so it is not lost.
 */
using UnityEngine;

public class TutorialRunStart : MonoBehaviour
{
    public void StartRun()
    {
        if (CharacterInventory.instance.personalEquipment.tonic != null)
        {
            CharacterInventory.instance.addItem(CharacterInventory.instance.personalEquipment.tonic, 1);
        }

        Item_LesserShieldingTonic tonic = new Item_LesserShieldingTonic();
        // Recipe data is copied from the cook book entry whose base class name matches.
        tonic.CopyFrom(CookBook.Instance.recipes.Find(x => x.potionBaseClass == "Item_LesserShieldingTonic"));
        CharacterInventory.instance.personalEquipment.tonic = tonic;
        GameManager.instance.StartGame();
    }
}

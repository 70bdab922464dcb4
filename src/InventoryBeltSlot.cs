/*
 * Manages one equipment slot that accepts only potions of allowedPotionType. Selecting a potion in
 * the InventoryPanel opens empty slots of the matching type. Clicking, or a drop from
 * InventoryDragItem, equips the selected potion: it moves one unit from the bag onto the belt or
 * into the tonic field and returns any potion already in the slot to the bag. The unequip button
 * reverses this. When a game starts, the slot's potion is taken off the belt and the slot is
 * emptied.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class InventoryBeltSlot : MonoBehaviour
{
    public InventoryPanel inventoryPanel;
    public PotionType allowedPotionType;
    [Header("Graphic elements")]
    public Image icon;
    public Image liquidIcon;
    public GameObject open;
    public Image closed;
    public Button unequipButton;

    private Button button;
    private Potion potion;

    void Awake()
    {
        inventoryPanel.OnCurrentPotionChange += SetInteractable;
    }

    // Use this for initialization
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(EquipSelectedPotion);
        unequipButton.onClick.AddListener(UnequipPotion);

        CloseSlotGraphic();

        GameManager.instance.OnGameStarted += ConsumePotionInSlot;
    }

    void SetInteractable(Potion selectedPotion)
    {
        // Only empty slots react to a selection. A filled slot keeps its current graphic and
        // interactability.
        if (IsEmpty())
        {
            if (selectedPotion.subtype == allowedPotionType)
            {
                button.interactable = true;
                OpenSlotGraphic();
            }
            else
            {
                button.interactable = false;
                CloseSlotGraphic();
            }
        }
    }

    public void EquipSelectedPotion()
    {
        // A potion of another type is handed to the selected list item, which equips it by its own
        // route.
        if (inventoryPanel.GetSelectedPotion().subtype == allowedPotionType)
        {
            Potion backupPotion = null;
            // The old potion leaves the belt now but goes back to the bag only after the new one
            // is placed.
            if (!IsEmpty()) //Maybe potion already in slot?
            {
                CharacterInventory.instance.personalEquipment.potionBelt.Remove(potion);
                backupPotion = potion;
            }
            potion = inventoryPanel.GetSelectedPotion();
            if (potion != null)
            {
                // Defence potions share the belt list, while a tonic replaces the single tonic
                // field.
                if (potion.subtype == PotionType.Defence)
                {
                    CharacterInventory.instance.personalEquipment.potionBelt.Add(potion); //Put new potion on belt
                }
                else if (potion.subtype == PotionType.Tonic)
                {
                    CharacterInventory.instance.personalEquipment.tonic = potion;
                }
                icon.sprite = potion.icon;
                liquidIcon.sprite = potion.liquidIcon;
                liquidIcon.gameObject.SetActive(true);
                // Exactly one unit leaves the bag per equip.
                CharacterInventory.instance.removeItem(potion, 1); //Remove it from bag
                inventoryPanel.UpdateItemsList(); //Update bag
                liquidIcon.color = potion.tint;
                unequipButton.gameObject.SetActive(true);
                SoundManager.instance.Play("PotionEquipped", 0.5f);
            }
            if (backupPotion != null)
            {
                CharacterInventory.instance.addItem(backupPotion, 1);
                inventoryPanel.UpdateItemsList();
            }
        }
        else //Or this potion can use another slot?
        {
            InventoryListItem.selected.EquipByClick();
        }
    }

    private void UnequipPotion()
    {
        if (!IsEmpty())
        {
            // Undoes the equip for the matching storage: the belt list for defence potions, the
            // tonic field for tonics.
            if (potion.subtype == PotionType.Defence)
            {
                CharacterInventory.instance.personalEquipment.potionBelt.Remove(potion);
            }
            else if (potion.subtype == PotionType.Tonic)
            {
                CharacterInventory.instance.personalEquipment.tonic = null;
            }
            CharacterInventory.instance.addItem(potion, 1); //Move it to bag
            inventoryPanel.UpdateItemsList(); //Update bag
            potion = null;
            SoundManager.instance.Play("PotionDeequipped", 0.5f);
        }
        // The graphic closes even when the slot was already empty.
        CloseSlotGraphic();
    }

    private void ConsumePotionInSlot()
    {
        // Runs on game start. The potion is removed from the belt list and does not go back to the
        // bag.
        if (potion!= null)
        {
            CharacterInventory.instance.personalEquipment.potionBelt.Remove(potion);
            potion = null;
            CloseSlotGraphic();
        }
    }

    void CloseSlotGraphic()
    {
        liquidIcon.gameObject.SetActive(false);
        unequipButton.gameObject.SetActive(false);
        open.SetActive(false);
        closed.gameObject.SetActive(true);
    }

    void OpenSlotGraphic()
    {
        open.SetActive(true);
        closed.gameObject.SetActive(false);
    }

    public bool IsEmpty()
    {
        return potion == null;
    }

    public bool IsInteractable()
    {
        return button.interactable;
    }
}

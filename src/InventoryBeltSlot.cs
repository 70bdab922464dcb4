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
    private Potion p;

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
        if (inventoryPanel.GetSelectedPotion().subtype == allowedPotionType)
        {
            Potion backupPotion = null;
            if (!IsEmpty()) //Maybe potion already in slot?
            {
                CharacterInventory.instance.personalEquipment.potionBelt.Remove(p);
                backupPotion = p;
            }
            p = inventoryPanel.GetSelectedPotion();
            if (p != null)
            {
                if (p.subtype == PotionType.Defence)
                {
                    CharacterInventory.instance.personalEquipment.potionBelt.Add(p); //Put new potion on belt
                }
                else if (p.subtype == PotionType.Tonic)
                {
                    CharacterInventory.instance.personalEquipment.tonic = p;
                }
                icon.sprite = p.icon;
                liquidIcon.sprite = p.liquidIcon;
                liquidIcon.gameObject.SetActive(true);
                CharacterInventory.instance.removeItem(p, 1); //Remove it from bag
                inventoryPanel.UpdateItemsList(); //Update bag
                liquidIcon.color = p.tint;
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
            if (p.subtype == PotionType.Defence)
            {
                CharacterInventory.instance.personalEquipment.potionBelt.Remove(p);
            }
            else if (p.subtype == PotionType.Tonic)
            {
                CharacterInventory.instance.personalEquipment.tonic = null;
            }
            CharacterInventory.instance.addItem(p, 1); //Move it to bag
            inventoryPanel.UpdateItemsList(); //Update bag
            p = null;
            SoundManager.instance.Play("PotionDeequipped", 0.5f);
        }
        CloseSlotGraphic();
    }

    private void ConsumePotionInSlot()
    {
        if (p!= null)
        {
            CharacterInventory.instance.personalEquipment.potionBelt.Remove(p);
            p = null;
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
        return p == null;
    }

    public bool IsInteractable()
    {
        return button.interactable;
    }
}

/*
 * One kind of potion in the inventory bag: icon, count and a selection mark. Clicking selects it;
 * EquipByClick puts it into a fitting belt slot.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class InventoryListItem : MonoBehaviour
{
    public static InventoryListItem selected;

    public Image icon;
    public Image liquidIcon;
    public Text count;
    public GameObject selectionMark;

    private InventoryPanel panel;
    private Potion potion;

    public void Init(InventoryPanel parentPanel, Potion p, int quantity)
    {
        panel = parentPanel;
        potion = p;
        name = p.potionBaseClass + "." + p.strength; //Found by name
        icon.sprite = p.icon;
        liquidIcon.sprite = p.liquidIcon;
        liquidIcon.color = p.tint;
        count.text = quantity.ToString();
        selectionMark.SetActive(false);
        GetComponent<Button>().onClick.AddListener(Select);
    }

    public void Select()
    {
        if (selected != null)
            selected.selectionMark.SetActive(false);
        selected = this;
        selectionMark.SetActive(true);
        panel.SelectPotion(potion);
    }

    public void EquipByClick()
    {
        panel.Equip(potion);
    }
}

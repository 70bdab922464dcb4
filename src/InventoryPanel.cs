/*
 * Lists the bag's potions (one InventoryListItem per kind, with its count), keeps one selected and
 * shows it in the InventoryItemSelector, starts dragging the pressed item with the
 * InventoryDragItem, and equips a potion into a free InventoryBeltSlot of its type; with the bag
 * empty nothing is selected and the empty slots close. On its first show, and after the inventory
 * was reset, it empties the slots and puts the saved belt and tonic back into them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour
{
    /// <summary>
    /// Raised by SelectPotion with the newly selected potion, if anything listens.
    /// </summary>
    public Action<Potion> OnCurrentPotionChange;
    public RectTransform itemsList;
    public GameObject listItemPrefab;
    public InventoryItemSelector itemSelector;
    public InventoryDragItem dragItem;

    /// <summary>
    /// Last potion given to SelectPotion; UpdateItemsList keeps its kind selected and sets it to
    /// null when the bag is empty.
    /// </summary>
    private Potion selectedPotion;
    /// <summary>
    /// The equipment object whose belt was last put back. It starts null, so the first show
    /// restores; a different object, as after a reset, restores again.
    /// </summary>
    private PersonalEquipment restoredEquipment;

    void OnEnable()
    {
        // Runs on every activation of the panel, not only the first.
        StartCoroutine(ShowBag());
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // On a press, the first raycast hit inside an InventoryListItem (or one of its
            // children) is selected and the drag image is shown.
            List<RaycastResult> results = new List<RaycastResult>();
            PointerEventData ped = new PointerEventData(EventSystem.current);
            ped.position = Input.mousePosition;
            EventSystem.current.RaycastAll(ped, results);
            foreach (var res in results)
            {
                var item = res.gameObject.GetComponentInParent<InventoryListItem>();
                if (item != null)
                {
                    item.Select();
                    // item.Select passes its potion to its panel's SelectPotion, so selectedPotion
                    // here is already the pressed item's potion.
                    dragItem.SetupImages(selectedPotion);
                    dragItem.gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

    public Potion GetSelectedPotion()
    {
        return selectedPotion;
    }

    public void SelectPotion(Potion p)
    {
        selectedPotion = p;
        // For base class B and strength 2, a Brew gets the key ending ".B.2", any other subtype
        // ".B".
        string nameKey = "menu.alchemy.potionName." + p.potionBaseClass;
        if (p.subtype == PotionType.Brew)
            nameKey += "." + p.strength;
        itemSelector.potionName.LocalizationKeyChange(nameKey);
        itemSelector.potionDesc.SetParams(new object[] { p.strength });
        itemSelector.potionDesc.LocalizationKeyChange("menu.alchemy.potionDescription." + p.potionBaseClass);

        if (OnCurrentPotionChange != null)
            OnCurrentPotionChange(p);
    }

    public void UpdateItemsList()
    {
        // Destroy takes effect at the end of the frame, so the old items are still children while
        // the new ones are added.
        for (int i = itemsList.childCount - 1; i >= 0; i--)
        {
            Destroy(itemsList.GetChild(i).gameObject);
        }

        InventoryListItem toSelect = null;
        // One list item per Kind. Example: a bag holding B.1, B.1 and B.2 gives two items, with
        // counts 2 and 1.
        var kinds = new List<string>();
        foreach (var p in CharacterInventory.instance.bag)
        {
            if (kinds.Contains(Kind(p)))
                continue;
            kinds.Add(Kind(p));

            var go = itemsList.PlacePrefabAsChild(listItemPrefab, false);
            // PlacePrefabAsChild is called without its reset, and setting the parent keeps the
            // world transform, which under a scaled canvas changes the local scale; only the scale
            // is set back.
            go.transform.localScale = Vector3.one;
            var item = go.GetComponent<InventoryListItem>();
            item.Init(this, p, CharacterInventory.instance.bag.FindAll(x => Kind(x) == Kind(p)).Count);

            // The first item is taken unless a later one has the kind of the previous selection,
            // so a relisting keeps the same kind selected when it is still in the bag.
            if (toSelect == null || (selectedPotion != null && Kind(p) == Kind(selectedPotion)))
                toSelect = item;
        }

        itemSelector.gameObject.SetActive(toSelect != null);
        if (toSelect != null)
        {
            toSelect.Select();
        }
        else
        {
            // An empty bag leaves nothing selected; the empty belt slots are made non-interactable
            // and their graphic closed, while filled ones stay as they are.
            selectedPotion = null;
            InventoryListItem.selected = null;
            foreach (var slot in GetComponentsInChildren<InventoryBeltSlot>())
            {
                if (slot.IsEmpty())
                {
                    slot.GetComponent<Button>().interactable = false;
                    slot.gameObject.SendMessage("CloseSlotGraphic");
                }
            }
        }
    }

    public void Equip(Potion p)
    {
        SelectPotion(p);
        // Only active slots in the scene are found, and only those whose allowedPotionType matches
        // the potion's subtype are kept.
        var slots = new List<InventoryBeltSlot>(FindObjectsOfType<InventoryBeltSlot>());
        slots.RemoveAll(x => x.allowedPotionType != p.subtype);
        // An empty matching slot is preferred; if every one is filled, the first is used. With no
        // matching slot, nothing is equipped, though p stays selected.
        var slot = slots.Find(x => x.IsEmpty());
        if (slot == null && slots.Count > 0)
            slot = slots[0];
        if (slot != null)
            slot.EquipSelectedPotion();
    }

    /// <summary>
    /// The same string InventoryListItem.Init uses as the item's name.
    /// </summary>
    static string Kind(Potion p)
    {
        return p.potionBaseClass + "." + p.strength;
    }

    IEnumerator ShowBag()
    {
        yield return null; //The belt slots start first

        var equipment = CharacterInventory.instance.personalEquipment;
        if (equipment != restoredEquipment)
        {
            restoredEquipment = equipment;
            // Copied before the belt is cleared below, tonic last.
            var saved = new List<Potion>(equipment.potionBelt);
            if (equipment.tonic != null)
                saved.Add(equipment.tonic);
            equipment.potionBelt.Clear();
            equipment.tonic = null;
            foreach (var slot in GetComponentsInChildren<InventoryBeltSlot>())
                slot.gameObject.SendMessage("ConsumePotionInSlot"); //Empties the slot as a run start does

            foreach (var p in saved)
            {
                // Each saved potion goes back into the bag one at a time and is then equipped,
                // going to a free slot of its subtype.
                CharacterInventory.instance.addItem(p, 1);
                Equip(p);
            }
        }
        // Built after the restore, so the counts include the potions just put back.
        UpdateItemsList();
    }
}

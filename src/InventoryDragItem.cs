/*
 * Follows the mouse while a potion is dragged. On release, it raycasts the UI under the pointer
 * and asks every InventoryBeltSlot found on the hit objects or their parents to equip the selected
 * potion, then hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class InventoryDragItem : MonoBehaviour
{
    public Image icon;
    public Image liquidIcon;

    private List<InventoryBeltSlot> eligibleSlots;
    
    // Use this for initialization
    void Start()
    {
        // Collects all belt slots in the scene, then keeps those whose type matches the potion
        // selected when this object first starts.
        eligibleSlots = new List<InventoryBeltSlot>(FindObjectsOfType<InventoryBeltSlot>());
        eligibleSlots.RemoveAll(x => x.allowedPotionType != FindObjectOfType<InventoryPanel>().GetSelectedPotion().subtype);
    }

    public void SetupImages(Potion p)
    {
        icon.sprite = p.icon;
        liquidIcon.sprite = p.liquidIcon;
        liquidIcon.color = p.tint;
    }

    void OnEnable()
    {
        // Snaps to the pointer on enable, so the first visible frame is not at the previous drop
        // position.
        transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
    }

    void Update()
    {
        transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

        if (Input.GetMouseButtonUp(0))
        {
            List<RaycastResult> results = new List<RaycastResult>();
            PointerEventData ped = new PointerEventData(EventSystem.current);
            ped.position = Input.mousePosition;

            EventSystem.current.RaycastAll(ped, results);
            foreach(var res in results)
            {
                var slot = res.gameObject.GetComponentInParent<InventoryBeltSlot>();
                if (slot != null)
                {
                    slot.EquipSelectedPotion();
                }
            }

            // Deactivating ends the drag. OnEnable repositions the object when it is reused.
            this.gameObject.SetActive(false);
        }
    }
}

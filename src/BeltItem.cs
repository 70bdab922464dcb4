/*
 * Belt-slot equipable holding up to capacity potions.
 */
using UnityEngine;

public abstract class BeltItem : EquipableItem
{
	public int capacity;
	public override EquipableItemSlot slot {get{return EquipableItemSlot.Belt;}}

	public override void OnEquip()
	{
	}
}

/*
 * Fixes the equipment slot to Head for every equipable that derives from this.
 */
using UnityEngine;

public abstract class HeadItem : EquipableItem 
{
	public override EquipableItemSlot slot {get{return EquipableItemSlot.Head;}}
}

/*
 * Fixes the equipment slot to Feet for every equipable that derives from this.
 */
using UnityEngine;

public abstract class FeetItem : EquipableItem 
{
	public override EquipableItemSlot slot {get{return EquipableItemSlot.Feet;}}
}

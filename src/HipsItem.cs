/*
 * Fixes the equipment slot to Hips for every equipable that derives from this.
 */
using UnityEngine;

public abstract class HipsItem : EquipableItem 
{
	public override EquipableItemSlot slot {get{return EquipableItemSlot.Hips;}}
}

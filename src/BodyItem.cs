/*
 * Fixes the equipment slot to Body for every equipable that derives from this.
 */
using UnityEngine;

public abstract class BodyItem : EquipableItem
{
	public override EquipableItemSlot slot {get{return EquipableItemSlot.Body;}}
}

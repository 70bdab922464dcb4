/*
 * An Abstract-typed item whose icon name is always lockedSlot.
 */
using UnityEngine;

public class LockedSlotItem : InventoryItem
{
	public LockedSlotItem()
	{
		iconName = "lockedSlot";
	}

	public override ItemType type
	{
		get { return ItemType.Abstract; }
	}
}

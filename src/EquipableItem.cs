/// <summary>
/// An item of Equipable type that names its slot and must implement equip, unequip and per-update
/// hooks.
/// </summary>
public abstract class EquipableItem : InventoryItem
{
	public abstract EquipableItemSlot slot {get;}
	public override ItemType type {get{return ItemType.Equipable;}}

	public abstract void OnEquip();
	public abstract void OnUnequip();
	public abstract void OnUpdate();

	protected virtual void Start()
	{
		
	}
}

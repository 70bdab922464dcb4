/*
 * Base of all items: a name, an item type and an icon name.
 */
using UnityEngine;

public abstract class InventoryItem
{
	public string			itemName;
	public string			_iconName;
	
			  public abstract	ItemType type {get;}
	
	public string iconName
	{
		get
		{
			// If no icon name is set, it falls back to icon_ plus itemName, e.g. icon_Helmet.
			return _iconName == null ? "icon_" + itemName : _iconName;
		}
		set
		{
			_iconName = value;
		}
	}

	protected virtual void Start()
	{
		
	}
}

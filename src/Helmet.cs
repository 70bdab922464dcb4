/*
 * Head-slot equipable whose equip, update and unequip hooks run nothing.
 */
using UnityEngine;

public class Helmet : HeadItem
{
	public override void OnEquip()
	{
		
	}
	
	public override void OnUpdate()
	{
		
	}

	public override void OnUnequip()
	{

	}
}

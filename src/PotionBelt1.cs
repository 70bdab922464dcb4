/*
 * Belt item with capacity 1, shown with the potionBelt1 icon.
 */
using UnityEngine;

public class PotionBelt1 : BeltItem
{
	public PotionBelt1()
	{
		capacity = 1;
		iconName = "potionBelt1";
	}

	public override void OnUnequip()
	{
	}
	
	public override void OnUpdate()
	{
	}
}

/*
 * Belt item with capacity 2, shown with the potionBelt2 icon.
 */
using UnityEngine;

public class PotionBelt2 : BeltItem
{
	public PotionBelt2()
	{
		capacity = 2;
		iconName = "potionBelt2";
	}

	public override void OnUnequip()
	{
	}
	
	public override void OnUpdate()
	{
	}
}

/*
 * Belt item with capacity 3, shown with the potionBelt3 icon.
 */
using UnityEngine;

public class PotionBelt3 : BeltItem
{
	public PotionBelt3()
	{
		capacity = 3;
		iconName = "potionBelt3";
	}

	public override void OnUnequip()
	{
	}

	public override void OnUpdate()
	{
	}
}

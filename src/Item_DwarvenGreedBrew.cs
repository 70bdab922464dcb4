/*
 * Drinking raises the greed skill by strength; strengths other than 2 or 3 add 1.
 */
using UnityEngine;

public class Item_DwarvenGreedBrew : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterStats.instance.skills.greed += 2;
				break;
			case 3:
				CharacterStats.instance.skills.greed += 3;
				break;
			default:
				CharacterStats.instance.skills.greed += 1;
				break;
		}
	}
}

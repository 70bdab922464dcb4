/*
 * Drinking raises the agility skill by strength; strengths other than 2 or 3 add 1.
 */
using UnityEngine;

public class Item_CatpawBrew : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterStats.instance.skills.agility += 2;
				break;
			case 3:
				CharacterStats.instance.skills.agility += 3;
				break;
			default:
				CharacterStats.instance.skills.agility += 1;
				break;
		}
	}
}

/*
 * Drinking raises the will skill by strength; strengths other than 2 or 3 add 1.
 */
using UnityEngine;

public class Item_UnbreakableWillBrew : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterStats.instance.skills.will += 2;
				break;
			case 3:
				CharacterStats.instance.skills.will += 3;
				break;
			default:
				CharacterStats.instance.skills.will += 1;
				break;
		}
	}
}

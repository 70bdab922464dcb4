/*
 * Drinking raises the thoughness skill by the potion's strength; strengths other than 2 or 3 add
 * 1.
 */
using UnityEngine;

public class Item_StoneskinBrew : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterStats.instance.skills.thoughness += 2;
				break;
			case 3:
				CharacterStats.instance.skills.thoughness += 3;
				break;
			default:
				CharacterStats.instance.skills.thoughness += 1;
				break;
		}
	}
}

/*
 * Drinking raises the alchemic skill by the potion's strength; any strength other than 2 or 3 adds
 * 1.
 */
using UnityEngine;

public class Item_AlchemicInsightBrew : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterStats.instance.skills.alchemic += 2;
				break;
			case 3:
				CharacterStats.instance.skills.alchemic += 3;
				break;
			default:
				CharacterStats.instance.skills.alchemic += 1;
				break;
		}
	}
}

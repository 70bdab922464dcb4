/*
 * Drinking starts a shield for a base time of 10, 20 or 30 at strengths 1, 2 and 3, passing 3, 3
 * or 4 as the second argument, then sets the shared cooldown to base 30, 45 or 60.
 */
using UnityEngine;

public class Item_ShieldingTonic : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(20), 3);
				Potion.tonicCooldown = 45;
				break;
			case 3:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(30), 4);
				Potion.tonicCooldown = 60;
				break;
			default:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(10), 3);
				Potion.tonicCooldown = 30;
				break;
		}
	}
}

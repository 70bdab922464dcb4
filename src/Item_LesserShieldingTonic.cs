/*
 * Drinking starts a shield for a base time of 5, 10 or 15 at strengths 1, 2 and 3, passing 1, 1 or
 * 2 as the second argument, then sets the shared cooldown to base 15, 30 or 45.
 */
using UnityEngine;

public class Item_LesserShieldingTonic : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(10), 1);
				Potion.tonicCooldown = 30;
				break;
			case 3:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(15), 2); 
				Potion.tonicCooldown = 45;
				break;
			default:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(5), 1);  
				Potion.tonicCooldown = 15;
				break;
		}
	}
}

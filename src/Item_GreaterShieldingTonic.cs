/*
 * Drinking starts a shield for a base time of 7, 14 or 21 at strengths 1, 2 and 3, scaled by
 * CharacterStats, always with a second argument of -1, then sets the shared tonic cooldown to base
 * 30, 45 or 60.
 */
using UnityEngine;

public class Item_GreaterShieldingTonic : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(14), -1);
				Potion.tonicCooldown = 45;
				break;
			case 3:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(21), -1);
				Potion.tonicCooldown = 60;
				break;
			default:
				CharacterEffects.instance.ActivateShield(CharacterStats.instance.GetTonicTime(7), -1);
				Potion.tonicCooldown = 30;
				break;
		}
	}
}

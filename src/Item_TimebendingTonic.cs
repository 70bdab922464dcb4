/*
 * Drinking starts slow motion for a base time of 10, 15 or 20 at strengths 1, 2 and 3, scaled by
 * CharacterStats, and sets the shared tonic cooldown to base 30, 45 or 60.
 */
using UnityEngine;

public class Item_TimebendingTonic : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterEffects.instance.ActivateSlowmotion(CharacterStats.instance.GetTonicTime(15));
				Potion.tonicCooldown = 45;
				break;
			case 3:
				CharacterEffects.instance.ActivateSlowmotion(CharacterStats.instance.GetTonicTime(20)); 
				Potion.tonicCooldown = 60;
				break;
			default:
				CharacterEffects.instance.ActivateSlowmotion(CharacterStats.instance.GetTonicTime(10)); 
				Potion.tonicCooldown = 30;
				break;
		}
	}
}

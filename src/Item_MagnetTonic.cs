/*
 * Drinking turns on the magnet effect for a base time of 10, 20 or 30 at strengths 1, 2 and 3,
 * scaled by CharacterStats, and sets the shared tonic cooldown to base 20, 40 or 60.
 */
using UnityEngine;

public class Item_MagnetTonic : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterEffects.instance.ActivateMagnet(CharacterStats.instance.GetTonicTime(20));
				Potion.tonicCooldown = 40;
				break;
			case 3:
				CharacterEffects.instance.ActivateMagnet(CharacterStats.instance.GetTonicTime(30));
				Potion.tonicCooldown = 60;
				break;
			default:
				CharacterEffects.instance.ActivateMagnet(CharacterStats.instance.GetTonicTime(10));
				Potion.tonicCooldown = 20;
				break;
		}
	}
}

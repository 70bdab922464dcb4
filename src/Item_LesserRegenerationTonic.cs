/*
 * Drinking restores one hit point at every strength; only the shared tonic cooldown differs: base
 * 30, 20 or 10 for strengths 1, 2 and 3.
 */
using UnityEngine;

public class Item_LesserRegenerationTonic : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				CharacterHitPoints.Instance.Regenerate(1);
				Potion.tonicCooldown = 20;
				break;
			case 3:
				CharacterHitPoints.Instance.Regenerate(1);
				Potion.tonicCooldown = 10;
				break;
			default:
				CharacterHitPoints.Instance.Regenerate(1);
				Potion.tonicCooldown = 30;
				break;
		}
	}
}

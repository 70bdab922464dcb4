/*
 * Drinking multiplies the difficulty scale by 0.65, 0.75 or 0.7 for strengths 1, 2 and 3,
 * activates the Stuntman Pike effect and sets the shared tonic cooldown to base 30, 45 or 60.
 */
using UnityEngine;

public class Item_StuntmanPikeTonic : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				DifficultyScaler.instance.scale *= 0.75f;
				CharacterEffects.instance.ActivateStuntmanPike();
				Potion.tonicCooldown = 45;
				break;
			case 3:
				DifficultyScaler.instance.scale *= 0.7f;
				CharacterEffects.instance.ActivateStuntmanPike();
				Potion.tonicCooldown = 60;
				break;
			default:
				DifficultyScaler.instance.scale *= 0.65f;
				CharacterEffects.instance.ActivateStuntmanPike();
				Potion.tonicCooldown = 30;
				break;
		}
		// Keeps the scale within 0 to 1 after the multiply; for example, a scale of 1.6 at
		// strength 1 gives 1.04, which is clamped to 1.
		DifficultyScaler.instance.scale = Mathf.Clamp01(DifficultyScaler.instance.scale);
	}
}

/*
 * Overrides OnDrink, so drinking this tonic skips the base class's log.
 */
using UnityEngine;

public class Item_PhilosophersStoneTonic : Potion
{
	public override void OnDrink()
	{
		switch (strength)
		{
			case 2:
				break;
			case 3:
				break;
			default:
				break;
		}
	}
}

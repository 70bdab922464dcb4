/*
 * A drinkable item carrying its name, strength, art and recipe, plus one static tonic cooldown
 * that all tonics share. Tonic subclasses assign tonicCooldown after taking effect,
 * TickTonicCooldown lowers it by elapsed time, and normalizedTonicCooldown reports the fraction
 * remaining.
 */
using UnityEngine;
using System;

[Serializable]
public class Potion : InventoryItem
{
	private static float _maxTonicCooldown;
	private static float _tonicCooldown; //holders because these needs to be static
	public static float tonicCooldown
	{
		get 
		{
			return _tonicCooldown;
		}
		set
		{
			// Each assignment passes the base value through CharacterStats and resets the max, so
			// the normalized value restarts at 1 for any nonzero result.
			_tonicCooldown = CharacterStats.instance.GetTonicCooldown(value);
			_maxTonicCooldown = _tonicCooldown;
		}
	}
	public static float normalizedTonicCooldown
	{
		get 
		{
			// Example: HardSetTonicCooldown(30) followed by TickTonicCooldown(15) gives 15/30 =
			// 0.5.
			return _maxTonicCooldown != 0f ? _tonicCooldown/_maxTonicCooldown : 0f;
		}
	}
	public static void TickTonicCooldown(float time)
	{
		// The value is not clamped, so ticking past the end leaves it negative.
		_tonicCooldown -= time;
	}


	public string	potionBaseClass;
	public int		strength = 1;
	public PotionType subtype;
	public override ItemType type {get{return ItemType.Potion;}}
	public Color	tint;
	public Sprite	icon;
	public Sprite	liquidIcon;
	public Recipe	recipe;

	public virtual void OnDrink()
	{
		UnityEngine.Debug.Log("Unknown potion");
	}

	public void CopyFrom(Potion other)
	{
		itemName = other.itemName;
		potionBaseClass = other.potionBaseClass;
		strength = other.strength;
		subtype = other.subtype;
		liquidIcon = other.liquidIcon;
		icon = other.icon;
		tint = other.tint;
		// Builds a new Recipe from the other potion's recipe instead of sharing the reference.
		recipe = new Recipe(other.recipe);
	}

	public static Potion New<T>() where T : Potion, new()
	{
		Potion item = new T();
		// Looks up the CookBook entry named after T's class name and copies its data into the new
		// item.
		item.CopyFrom(CookBook.Instance.FindPotion(typeof(T).Name));
		return item;
	}

	/// <summary>
	/// Skips the CharacterStats scaling and sets both the current and the max cooldown to the raw
	/// value.
	/// </summary>
	public static void HardSetTonicCooldown(float value)
	{
		_tonicCooldown = value;
		_maxTonicCooldown = value;
	}
}

/*
 * The player's coins, ingredient pocket (one entry per IngredientType, in enum order), bag of
 * potions and personal equipment (brews on the belt, one tonic), all kept in PlayerPrefs. Potions
 * are saved as "potionBaseClass.strength" and rebuilt from the CookBook. What a run collected is
 * kept when the run ends; the tonic lasts one run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterInventory : MonoBehaviour
{
    public static CharacterInventory instance;

    public int numOfCoins;
    public List<IngredientWithQuantity> ingredientsPocket;
    public List<Potion> bag;
    public PersonalEquipment personalEquipment;
    public Action OnTonicDrink;

    /// <summary>
    /// The PlayerPrefs keys; each method that saves writes all five together, and Awake reads them
    /// back.
    /// </summary>
    private readonly string coinsPrefsKey = "inventoryCoins";
    private readonly string pocketPrefsKey = "inventoryPocket";
    private readonly string bagPrefsKey = "inventoryBag";
    private readonly string beltPrefsKey = "inventoryBelt";
    private readonly string tonicPrefsKey = "inventoryTonic";

    void Awake()
    {
        instance = this;
        // ResetContents runs first so the pocket holds one zero entry per IngredientType before
        // saved values go in; a key that was never saved leaves its part empty or zero.
        ResetContents();

        numOfCoins = PlayerPrefs.GetInt(coinsPrefsKey);
        if (PlayerPrefs.HasKey(pocketPrefsKey))
        {
            // UpdatePlayerPrefs ends every quantity with a comma, so "3,0,5," splits into four
            // parts; the loop reads only the first Count of them, and the trailing empty part is
            // left unread.
            string[] pocket = PlayerPrefs.GetString(pocketPrefsKey).Split(',');
            for (int i = 0; i < ingredientsPocket.Count; i++)
                ingredientsPocket[i].quantity = int.Parse(pocket[i]);
        }
        bag = LoadPotions(bagPrefsKey);
        personalEquipment.potionBelt = LoadPotions(beltPrefsKey);
        // The tonic is saved as a list of at most one potion, so an empty list leaves it null.
        var tonic = LoadPotions(tonicPrefsKey);
        if (tonic.Count > 0)
            personalEquipment.tonic = tonic[0];
    }

    void Start()
    {
        // After each run ends, KeepRunCollection adds that run's coins and ingredients and saves
        // them.
        GameManager.instance.OnRunEnded += KeepRunCollection;
    }

    public void TakeCoins(int amount)
    {
        // Subtracts without checking the balance; Pay is the path that checks first.
        numOfCoins -= amount;
        UpdatePlayerPrefs();
    }

    // Takes the price if the coins are enough, else tells the player so.
    public bool Pay(int price)
    {
        // A price equal to the coins passes: with 10 coins, a price of 10 is paid and leaves 0.
        if (numOfCoins < price)
        {
            InterfaceManager.instance.ShowNotfication("menu.alchemy.notenough");
            return false;
        }
        TakeCoins(price);
        return true;
    }

    public bool CheckIngredientAvaibility(IngredientWithQuantity iwq)
    {
        // Indexes the pocket by the enum's integer value, relying on ResetContents having built it
        // in enum order.
        return ingredientsPocket[(int)iwq.ingredientType].quantity >= iwq.quantity;
    }

    public void addItem(Potion item, int count)
    {
        // The same Potion reference is added count times.
        for (int i = 0; i < count; i++)
            bag.Add(item);
        UpdatePlayerPrefs();
    }

    public void removeItem(Potion item, int count)
    {
        // Each pass removes the first matching entry; once none is left, the remaining passes
        // remove nothing.
        for (int i = 0; i < count; i++)
            bag.Remove(item);
        UpdatePlayerPrefs();
    }

    public void DrinkTonic()
    {
        personalEquipment.tonic.OnDrink();
        if (OnTonicDrink != null)
            OnTonicDrink();
    }

    public void ResetInventory()
    {
        ResetContents();
        UpdatePlayerPrefs();
    }

    public void UpdatePlayerPrefs()
    {
        string pocket = string.Empty;
        foreach (var iwq in ingredientsPocket)
            pocket += iwq.quantity + ",";

        PlayerPrefs.SetInt(coinsPrefsKey, numOfCoins);
        PlayerPrefs.SetString(pocketPrefsKey, pocket);
        PlayerPrefs.SetString(bagPrefsKey, SavePotions(bag));
        PlayerPrefs.SetString(beltPrefsKey, SavePotions(personalEquipment.potionBelt));
        // A null tonic is skipped by SavePotions, so an empty string is saved.
        PlayerPrefs.SetString(tonicPrefsKey, SavePotions(new List<Potion> { personalEquipment.tonic }));
    }

    void KeepRunCollection()
    {
        numOfCoins += StatisticsTracker.instance.coinsCollected;
        for (int i = 0; i < ingredientsPocket.Count; i++)
            ingredientsPocket[i].quantity += StatisticsTracker.instance.collectedIngredientsByType[i];
        personalEquipment.tonic = null; //The tonic lasts one run
        UpdatePlayerPrefs();
    }

    void ResetContents()
    {
        numOfCoins = 0;
        ingredientsPocket = new List<IngredientWithQuantity>();
        foreach (IngredientType type in Enum.GetValues(typeof(IngredientType)))
            ingredientsPocket.Add(new IngredientWithQuantity(type, 0));
        bag = new List<Potion>();
        personalEquipment = new PersonalEquipment();
    }

    string SavePotions(List<Potion> potions)
    {
        string save = string.Empty;
        foreach (var p in potions)
        {
            if (p != null)
                save += p.potionBaseClass + "." + p.strength + ",";
        }
        return save;
    }

    List<Potion> LoadPotions(string key)
    {
        var potions = new List<Potion>();
        // RemoveEmptyEntries drops the piece after the trailing comma, and an unset key yields an
        // empty list.
        foreach (var value in PlayerPrefs.GetString(key).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = value.Split('.');
            // The saved class name is resolved as a type and instantiated; CopyFrom then takes the
            // CookBook recipe's fields, and strength is set after it so the saved value is the one
            // that stays.
            var p = (Potion)Activator.CreateInstance(Type.GetType(parts[0]));
            p.CopyFrom(CookBook.Instance.FindPotion(parts[0]));
            p.strength = int.Parse(parts[1]);
            potions.Add(p);
        }
        return potions;
    }
}

[Serializable]
public class PersonalEquipment
{
    public List<Potion> potionBelt = new List<Potion>();
    public Potion tonic;

    //Drinks the belt's brews for this run; the belt empties
    public void ApplyBrews()
    {
        foreach (var brew in potionBelt)
            brew.OnDrink();
        // The belt is emptied and saved after drinking, so the same brews are not applied again.
        potionBelt.Clear();
        CharacterInventory.instance.UpdatePlayerPrefs();
    }
}

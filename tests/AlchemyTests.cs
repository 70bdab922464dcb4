/*
 * Tests potion mixing and buying against a shared World fixture. The constructor puts one Catpaw
 * recipe into a CookBook and adds a CharacterInventory. Each test sets the two pocket quantities
 * the recipe uses, calls the static PotionCreator methods, and checks the pocket, the bag, the
 * coins and PlayerPrefs. Saving is checked by adding a second CharacterInventory and reading what
 * it loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AlchemyTests : World
    {
        readonly CharacterInventory inventory;
        /// <summary>
        /// The recipe needs three Erryt and one Tyzon and unlocks at level two. Every expected
        /// pocket and price below is derived from these quantities.
        /// </summary>
        readonly Potion catpaw = new Item_CatpawBrew
        {
            itemName = "CatpawBrew",
            potionBaseClass = "Item_CatpawBrew",
            strength = 3,
            recipe = new Recipe
            {
                requiredLevel = 2,
                requirements = new List<IngredientWithQuantity>
                {
                    new IngredientWithQuantity(IngredientType.Erryt, 3),
                    new IngredientWithQuantity(IngredientType.Tyzon, 1),
                },
            },
        };

        public AlchemyTests()
        {
            Add<CookBook>().recipes = new List<Potion> { catpaw };
            inventory = Add<CharacterInventory>();
        }

        /// <summary>
        /// Only the two ingredients the recipe uses are set, indexed by the enum's integer value.
        /// </summary>
        void Pocket(int erryt, int tyzon)
        {
            inventory.ingredientsPocket[(int)IngredientType.Erryt].quantity = erryt;
            inventory.ingredientsPocket[(int)IngredientType.Tyzon].quantity = tyzon;
        }

        (int, int) Left()
        {
            return (inventory.ingredientsPocket[(int)IngredientType.Erryt].quantity, inventory.ingredientsPocket[(int)IngredientType.Tyzon].quantity);
        }

        [Fact]
        public void MixingUsesTheIngredientsAndKeepsTheBrew()
        {
            Pocket(5, 1);
            Assert.True(PotionCreator.TryCreatingPotion(catpaw));
            // Mixing takes the recipe amounts: 5 - 3 = 2 Erryt and 1 - 1 = 0 Tyzon remain.
            Assert.Equal((2, 0), Left());
            Potion brewed = Assert.Single(inventory.bag);
            Assert.IsType<Item_CatpawBrew>(brewed);
            Assert.Equal(("CatpawBrew", 3), (brewed.itemName, brewed.strength));

            // A fresh inventory is expected to read back the brew and the reduced pocket, so
            // mixing must have saved both.
            var reloaded = Add<CharacterInventory>();
            Assert.Equal(3, Assert.IsType<Item_CatpawBrew>(Assert.Single(reloaded.bag)).strength);
            Assert.Equal(2, reloaded.ingredientsPocket[(int)IngredientType.Erryt].quantity);
        }

        [Fact]
        public void MixingIsRefusedWhenAnIngredientIsShort()
        {
            // One Tyzon short means the whole mix is refused, so no Erryt is taken either.
            Pocket(5, 0);
            Assert.False(PotionCreator.TryCreatingPotion(catpaw));
            Assert.Equal((5, 0), Left());
            Assert.Empty(inventory.bag);
        }

        [Fact]
        public void OnlyTheMissingIngredientsAreBoughtAndTheHeldOnesAreUsed()
        {
            Pocket(1, 0);
            // With one Erryt held, two Erryt are missing at 10 each and the one Tyzon at 40,
            // giving 60.
            Assert.Equal(2 * 10 + 40, PotionCreator.GetValueOfMissingIngredients(catpaw.recipe));
            inventory.numOfCoins = 59;
            // 59 coins is one short of 60, so the purchase is refused and coins and bag stay
            // unchanged.
            Assert.False(PotionCreator.TryBuyingPotion(catpaw));
            Assert.Equal(59, inventory.numOfCoins);
            Assert.Empty(inventory.bag);

            inventory.numOfCoins = 75;
            Assert.True(PotionCreator.TryBuyingPotion(catpaw));
            // 75 - 60 = 15, and the new total is also expected in PlayerPrefs under
            // inventoryCoins.
            Assert.Equal(15, inventory.numOfCoins);
            Assert.Equal(15, PlayerPrefs.GetInt("inventoryCoins"));
            // The Erryt already held is used up together with the bought ones, leaving both at
            // zero.
            Assert.Equal((0, 0), Left());
            Assert.Single(inventory.bag);
        }

        [Theory]
        [InlineData(1, false)]
        [InlineData(2, true)]
        public void ARecipeIsKnownFromItsRequiredLevel(int level, bool known)
        {
            // The level is read from a string pref. Level 1 is below the recipe's 2, and setting
            // Known afterwards makes the recipe known regardless.
            PlayerPrefs.SetString("characterLevel", level.ToString());
            Assert.Equal(known, catpaw.recipe.Known);
            catpaw.recipe.Known = true;
            Assert.True(catpaw.recipe.Known);
        }

        [Fact]
        public void TheCookBookListsRecipesByRequiredLevel()
        {
            PlayerPrefs.SetString("characterLevel", "2");
            var book = CookBook.Instance;
            foreach (int level in new[] { 5, 1, 3 })
                book.recipes.Add(new Potion { recipe = new Recipe { requiredLevel = level } });
            // The recipes are expected to be sorted by required level after one frame step, with
            // the catpaw's level 2 placed between the added 1 and 3.
            Host.Step();
            Assert.Equal(new[] { 1, 2, 3, 5 }, book.recipes.ConvertAll(p => p.recipe.requiredLevel));
        }
    }
}

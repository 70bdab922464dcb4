/*
 * Scripted end-to-end checks of the menu screens: alchemy, inventory slots, character skills,
 * quests, highscores, run totals, settings, progress reset and the first-play tutorial. Each test
 * seeds PlayerPrefs before Start so the scene loads that state, drives the UI with Do command
 * strings, and reads the result back from on-screen labels, live singletons and PlayerPrefs.
 * Restart is used to prove a value was saved and is loaded again. The helpers at the top read the
 * saved inventory strings and alchemy price labels that several assertions compare.
 */
using System.Linq;
using BrivoVia.Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    // The menus (scene Menu over Game): jobs J10 to J18 and the rules under them.
    public class MenuTests : World
    {
        // What the inventory keeps in PlayerPrefs: "Bag", "Belt" or "Tonic".
        static string Kept(string part)
        {
            // The part names are joined to the "inventory" prefix, so Kept("Bag") reads the key
            // "inventoryBag". Each saved list is a run of entries that each end in a comma, as the
            // assertions below show.
            return PlayerPrefs.GetString("inventory" + part);
        }

        static Text Price(string kind)
        {
            // Finds the one AlchemyItem whose mix button is named "Mix." plus the kind, for
            // example "Mix.Item_LesserShieldingTonic.1". Single throws if there is no such item or
            // more than one. The true argument also searches inactive children, so a hidden price
            // tag still yields its Text.
            return Object.FindObjectsOfType<AlchemyItem>().Single(i => i.mixButton.name == "Mix." + kind).buyoutPriceTag.GetComponentsInChildren<Text>(true)[0];
        }

        [Fact]
        public void J10_AlchemyListsTheRecipesAndBrewsOrBuysTheirPotions()
        {
            // 70 coins and three of the first ingredient are just enough for the brew and the
            // purchases below: one brew and two purchases succeed, and a third purchase fails.
            PlayerPrefs.SetInt("inventoryCoins", 70);
            PlayerPrefs.SetString("inventoryPocket", "3,0,0,0,0,");
            Start();
            Do("click AlchemyButton", "wait 0.5");
            var items = Find("AlchemyList").GetComponentsInChildren<AlchemyItem>(true);
            var levels = CookBook.Instance.recipes.Select(p => p.recipe.requiredLevel).ToList();
            // The list must hold one item per CookBook recipe, in CookBook order. Each button name
            // is built as "Mix." + base class + "." + strength.
            Assert.Equal(CookBook.Instance.recipes.Select(p => "Mix." + p.potionBaseClass + "." + p.strength), items.Select(i => i.mixButton.name));
            // Sorting the levels and comparing them with the original list checks that the recipes
            // are already in ascending order of required level.
            Assert.Equal(levels.OrderBy(l => l), levels);
            AlchemyItem catpaw = items.Single(i => i.mixButton.name == "Mix.Item_CatpawBrew.1");
            // A recipe above the character's level hides its regular content and shows the level
            // it needs instead.
            Assert.Equal((false, "ALCHEMY LEVEL 2"), (catpaw.regularItem.activeInHierarchy, catpaw.lockedText.text));
            Assert.Equal(("70", "20"), (Shown("MoneyAmount"), Price("Item_LesserShieldingTonic.1").text)); // the two Erryt needed are held, the Aurum is missing

            Do("click Mix.Item_StoneskinBrew.1", "wait 0.1");
            // Brewing the stoneskin brew uses up all three of pocket slot 0 and shows a
            // notification.
            Assert.Equal(("POTION BREWED!", 0), (Shown("NotificationText"), Inventory.ingredientsPocket[0].quantity));
            Do("click Mix.Item_LesserShieldingTonic.1", "wait 0.1"); // bought: 20 for two Erryt, 20 for an Aurum
            // 70 - 20 - 20 = 30.
            Assert.Equal("30", Shown("MoneyAmount"));
            // The first purchase spends the remaining 30 coins. The second click then finds 0
            // coins, so it is refused and that recipe's price tag turns red.
            Do("click Mix.Item_LesserRegenerationTonic.1", "wait 0.1", "click Mix.Item_LesserRegenerationTonic.1", "wait 0.1");
            Assert.Equal(("NOT ENOUGH COINS!", 0, Color.red), (Shown("NotificationText"), Inventory.numOfCoins, Price("Item_LesserRegenerationTonic.1").color));
            // The bag keeps potions in the order they were made: the brew first, then the two
            // purchases.
            Assert.Equal("Item_StoneskinBrew.1,Item_LesserShieldingTonic.1,Item_LesserRegenerationTonic.1,", Kept("Bag"));
        }

        [Fact]
        public void J11_PotionsAreEquippedByClickOrDragAndKept()
        {
            PlayerPrefs.SetString("inventoryBag", "Item_StoneskinBrew.1,Item_StoneskinBrew.1,Item_MagnetTonic.1,");
            Start();
            Do("click InventoryButton", "wait 0.5");
            // On opening, the first bag entry is selected, and the two identical stoneskin entries
            // are merged into one list item with a count of 2.
            Assert.Equal(("STONESKIN BREW I", "2"), (Shown("SelectedPotionName"), Find("Item_StoneskinBrew.1").GetComponent<InventoryListItem>().count.text));
            // Clicking a belt slot equips the selected stoneskin. The magnet tonic is dragged
            // straight onto the tonic slot without being selected first.
            Do("click BeltSlot1", "drag Item_MagnetTonic.1 TonicSlot", "wait 0.1");
            // Each equipped potion leaves the bag, so one stoneskin stays in the bag.
            Assert.Equal(("Item_StoneskinBrew.1,", "Item_StoneskinBrew.1,", "Item_MagnetTonic.1,"), (Kept("Bag"), Kept("Belt"), Kept("Tonic")));
            Assert.Equal("Item_MagnetTonic", Inventory.personalEquipment.tonic?.potionBaseClass);
            Do("click BeltSlot1Unequip", "wait 0.1");
            // Unequipping puts the potion back in the bag, and its list count returns to 2.
            Assert.Equal(("", "2"), (Kept("Belt"), Find("Item_StoneskinBrew.1").GetComponent<InventoryListItem>().count.text));

            Restart();
            Do("click InventoryButton", "wait 0.5");
            // After the restart the unequipped stoneskin is back in the saved bag, the tonic is
            // still equipped, and the tonic slot offers its unequip button.
            Assert.Equal(("Item_StoneskinBrew.1,Item_StoneskinBrew.1,", "Item_MagnetTonic.1,", true), (Kept("Bag"), Kept("Tonic"), Find("TonicSlotUnequip") != null));
            Do("click BeltSlot1", "click BeltSlot2", "wait 0.1"); // the bag emptied: the open slot closes
            // Do returns an error string instead of throwing when the target cannot be clicked.
            Assert.Equal("error: BeltSlot3 is not interactable", Do("click BeltSlot3").Trim());
        }

        [Fact]
        public void SlotsTakeOnlyTheirTypeAndGiveBackWhatTheyHeld()
        {
            PlayerPrefs.SetString("inventoryBag", "Item_StoneskinBrew.1,Item_CatpawBrew.2,Item_MagnetTonic.1,");
            Start();
            Do("click InventoryButton", "wait 0.5", "click Item_StoneskinBrew.1");
            // A brew is selected, so the tonic slot is disabled for it.
            Assert.False(Find("TonicSlot").GetComponent<Button>().interactable);
            Do("click BeltSlot1", "click Item_CatpawBrew.2", "click BeltSlot1");
            // Equipping a catpaw brew over the stoneskin in BeltSlot1 returns the stoneskin to the
            // end of the bag, after the magnet tonic.
            Assert.Equal(("Item_CatpawBrew.2,", "Item_MagnetTonic.1,Item_StoneskinBrew.1,"), (Kept("Belt"), Kept("Bag")));
            Do("click Item_MagnetTonic.1");
            // With a tonic selected, the belt slots are disabled.
            Assert.False(Find("BeltSlot2").GetComponent<Button>().interactable);
            Do("click BeltSlot1"); // taken by a brew: the tonic goes to its own slot
            // The belt slot's brew stays in place, and the tonic lands in the tonic slot.
            Assert.Equal(("Item_CatpawBrew.2,", "Item_MagnetTonic.1,"), (Kept("Belt"), Kept("Tonic")));
        }

        [Fact]
        public void J12_StatPointsGoToSkillsAndTheAssignmentIsResetForCoins()
        {
            PlayerPrefs.SetInt("inventoryCoins", 300);
            Start();
            Do("click CharacterButton", "wait 0.5");
            // A level 1 character starts with 0 of 300 experience and 3 unspent stat points.
            Assert.Equal(("1", "0/300", "3"), (Shown("CharacterLevel"), Shown("CharacterProgress"), Shown("StatPoints")));
            Do("click AgilityPlus", "click AgilityPlus", "click AgilityPlus");
            // All three points on agility take it from 1 to 4, and it becomes the top skill with
            // the rank shown.
            Assert.Equal(("4", "0", "AGILITY", "APPRENTICE"), (Shown("AgilityLevel"), Shown("StatPoints"), Shown("TopSkillName"), Shown("TopSkillRank")));
            // With no points left, WillPlus cannot be clicked. The saved stats list agility as the
            // fourth field.
            Assert.Equal(("error", "1,1,1,4,1"), (Do("click WillPlus").Substring(0, 5), PlayerPrefs.GetString("characterStats")));
            Do("click ResetSkillsButton");
            // The reset returns the three points and charges 250 coins: 300 - 250 = 50.
            Assert.Equal(("1", "3", 50, "1,1,1,1,1"), (Shown("AgilityLevel"), Shown("StatPoints"), Inventory.numOfCoins, PlayerPrefs.GetString("characterStats")));
            Do("click ResetSkillsButton");
            // At 50 coins the second reset is refused, and the balance is unchanged.
            Assert.Equal(("NOT ENOUGH COINS!", 50), (Shown("NotificationText"), Inventory.numOfCoins));
        }

        static string[] Quests()
        {
            // Reads the three quest labels in slot order, so the lists can be compared before and
            // after a change.
            return new[] { Shown("Quest0"), Shown("Quest1"), Shown("Quest2") };
        }

        [Fact]
        public void J13_AQuestDoneInARunPaysLevelsUpAndMakesWayAndNewQuestsCostCoins()
        {
            PlayerPrefs.SetString("CurrentQuests", "15,0,2,"); // lane changes, coins, distance
            PlayerPrefs.SetString("characterExp", "250");
            // 260 coins leave 10 after buying new quests further down.
            PlayerPrefs.SetInt("inventoryCoins", 260);
            Start();
            Do("click QuestsButton", "wait 0.5");
            Assert.Equal(("Change lanes 25 times in one run.", "0/25", "Reward: 100 experience"), (Shown("Quest0"), Shown("Quest0Progress"), Shown("Quest0Reward")));
            Do("click QuestsBackButton", "wait 0.5", "click StartRunButton", "wait 0.5");
            // Thirteen left-right pairs make 26 lane changes, which is one more than the 25 the
            // quest asks for.
            for (int i = 0; i < 13; i++)
                Do("key LeftArrow", "key RightArrow");
            Do("wait 0.1");
            Assert.Equal(("QUEST COMPLETED!", "Change lanes 25 times in one run.", "LEVEL UP!"), (Shown("QuestPopupTitle"), Shown("QuestPopupDescription"), Shown("NotificationText")));
            // 250 saved experience plus the 100 reward gives 350. That crosses the 300 needed for
            // level 2 and leaves 50 of the next 600.
            Assert.Equal((2, "50/600"), (CharacterStats.instance.level, CharacterStats.instance.GetProgressString()));
            Assert.Contains(log, l => l.StartsWith("UnityAnalytics.CustomEvent(LevelUp: Level=2"));
            // The completed quest's family is at index 15 of the saved levels and has moved up
            // from 0 to 1.
            Assert.Equal("1", PlayerPrefs.GetString("QuestLevels").Split(',')[15]);

            Do("click PauseButton", "click PauseMenuButton", "wait 2", "click QuestsButton", "wait 0.5");
            string[] quests = Quests();
            // Back in the menu, the two unfinished quests have moved up into the first two slots.
            Assert.Equal(new[] { "Collect 50 coins in one run.", "Run 500 m in one run." }, quests.Take(2));
            Do("click NewQuestsButton", "wait 0.1");
            string[] bought = Quests();
            // New quests cost 250 coins (260 - 250 = 10), and none of the three new ones repeats a
            // previous one.
            Assert.Equal((10, 0), (Inventory.numOfCoins, bought.Intersect(quests).Count()));
            Restart();
            Do("click QuestsButton", "wait 0.5");
            // The bought quests survive a restart in the same order.
            Assert.Equal(bought, Quests());
        }

        [Fact]
        public void J14_ABeatenHighscoreIsAnnouncedSavedAndShownAfterARestart()
        {
            // Seeds a stored best score of 50, so the run below must pass 50 before a new
            // highscore is announced.
            Highscores.AddGameManifest("UserBest", 1);
            Highscores.AddScoreIfPossible("UserBest", 50);
            Start();
            Assert.Equal(50, HighscoresManager.instance.highscore);
            Do("click StartRunButton");
            Until(() => Run.score > 50);
            Do("wait 0.1");
            Assert.Equal("NEW HIGHSCORE!", Shown("NotificationText"));
            Until(() => Runner.IsDead);
            int score = Run.score;
            Do("click RetryMenuButton", "wait 2");
            // The run's final score replaces the stored best once the run has ended.
            Assert.Equal(score, HighscoresManager.instance.highscore);

            Restart();
            Do("click StartRunButton");
            Until(() => Runner.IsDead);
            Do("wait 0.5");
            // After a restart, the retry screen shows the best score saved by the earlier run.
            Assert.Equal(score.ToString(), Shown("RetryHighscore"));
        }

        [Fact]
        public void J15_EachRunIsAddedToTheStoredTotalsThatTotalQuestsRead()
        {
            PlayerPrefs.SetFloat("Stats.Distance", 100f);
            PlayerPrefs.SetString("CurrentQuests", "9,0,2,"); // total distance first
            Start();
            Do("click StartRunButton");
            Until(() => Runner.IsDead);
            float distance = Run.distance;
            int score = Run.score;
            Do("click RetryMenuButton", "wait 2");
            // The run's distance is added to the saved 100. With no saved score beforehand, the
            // score total equals this run's score.
            Assert.Equal((100f + distance, (float)score), (PlayerPrefs.GetFloat("Stats.Distance"), PlayerPrefs.GetFloat("Stats.Score")));
            Do("click QuestsButton", "wait 0.5");
            // The total-distance quest reads the stored total truncated to a whole number, out of
            // its 1000 target.
            Assert.Equal((int)(100f + distance) + "/1000", Shown("Quest0Progress"));
        }

        [Fact]
        public void J16_SettingsAreSavedAndRestoredAtTheNextStart()
        {
            Start();
            Do("click SettingsButton", "wait 0.5");
            // Defaults on a fresh start: quality "Good", English, and sound on.
            Assert.Equal(("Good", "English", true), (Shown("QualityValue"), Shown("LanguageValue"), Find("SoundToggle").GetComponent<Toggle>().isOn));
            Do("click SoundToggle", "click MusicToggle", "click QualityNext", "click LanguageNext", "wait 0.1");
            // Switching the language relabels the screen at once, including the back button.
            Assert.Equal(("Piękna", "Polski", "WRÓĆ"), (Shown("QualityValue"), Shown("LanguageValue"), Shown("SettingsBackButtonLabel")));
            // Turning both toggles off sets the master sound volume and the menu music volume to
            // zero.
            Assert.Equal((0f, 0f), (SoundManager.instance.soundMasterVolume, SoundManager.instance.menuMusic.volume));

            Restart();
            // After the restart, the language code, both volumes and the quality level are all
            // loaded again before any menu is opened.
            Assert.Equal(("pl", 0f, 0f, 4), (Localizer.Instance.CurrentLanguage, SoundManager.instance.soundMasterVolume, SoundManager.instance.menuMusic.volume, QualitySettings.GetQualityLevel()));
            Assert.Equal("BIEGNIJ", Shown("StartRunButtonLabel"));
            Do("click SettingsButton", "wait 0.5");
            Assert.Equal(("Piękna", false, false), (Shown("QualityValue"), Find("SoundToggle").GetComponent<Toggle>().isOn, Find("MusicToggle").GetComponent<Toggle>().isOn));
        }

        [Fact]
        public void J17_ResettingProgressAsksFirstAndThenStartsOver()
        {
            PlayerPrefs.SetString("characterLevel", "3");
            PlayerPrefs.SetInt("inventoryCoins", 500);
            PlayerPrefs.SetString("inventoryBag", "Item_MagnetTonic.1,");
            PlayerPrefs.SetString("QuestLevels", "2,2,2,");
            PlayerPrefs.SetFloat("Stats.Distance", 900f);
            Start();
            // The modal's open state is read from its Animator "Open" flag.
            Animator modal = Find("Modal").GetComponent<Animator>();
            Do("click ResetProgressButton", "wait 0.5");
            Assert.Equal((true, "RESET PROGRESS", "RESET", "CANCEL"), (modal.GetBool("Open"), Shown("ModalHeadline"), Shown("ModalConfirmLabel"), Shown("ModalCancelLabel")));
            Do("click ModalCancel", "wait 0.5");
            // Cancelling closes the modal and keeps the coins.
            Assert.Equal((false, 500), (modal.GetBool("Open"), Inventory.numOfCoins));
            Do("click ResetProgressButton", "wait 0.5", "click ModalConfirm", "wait 0.5");
            Assert.False(modal.GetBool("Open"));

            Restart();
            // Level, coins, bag and stored distance are all back at their starting values after
            // the restart.
            Assert.Equal((1, 0, 0, 0f), (CharacterStats.instance.level, Inventory.numOfCoins, Inventory.bag.Count, TotalStatisticsTracker.instance.distance));
            // Every saved quest level is reset to 0.
            Assert.Matches("^(0,)+$", PlayerPrefs.GetString("QuestLevels"));
        }

        [Fact]
        public void J18_TheFirstPlayTeachesEachMoveAndCanBeReplayed()
        {
            // Starts with the tutorial on. Starting the run then equips a lesser shielding tonic
            // for the tonic step.
            Start(tutorial: true);
            Do("click StartRunButton", "wait 0.1");
            Assert.Equal("Item_LesserShieldingTonic", Inventory.personalEquipment.tonic?.potionBaseClass);
            foreach (var (text, input) in new[]
            {
                ("Swipe left to move to the left lane.", "swipe left"), ("Swipe right to move to the right lane.", "swipe right"),
                ("Swipe up to jump.", "swipe up"), ("Swipe down to slide.", "swipe down"), ("Swipe left or right to turn.", "swipe right"),
                ("Double tap or press the tonic button to drink your tonic.", "doubletap"),
            })
            {
                // Each step waits until its text is shown and the runner is paused.
                Until(() => Shown("TutorialText") == text && Runner.isPaused, text);
                // Sends a key that does not answer the step: UpArrow when a slide is asked for,
                // DownArrow otherwise. The pause must hold.
                Do(input == "swipe down" ? "key UpArrow" : "key DownArrow", "wait 0.5"); // not what is asked
                Assert.True(Runner.isPaused, text);
                // The asked move clears the text and resumes the run.
                Do(input, "wait 0.5");
                Assert.Equal((null, false), (Shown("TutorialText"), Runner.isPaused));
            }
            // When the tutorial ends, its lock and collision are off and the saved flag is 0. The
            // turn step counts as a right turn.
            Assert.Equal((false, false, 0, 1), (Runner.tutorialLock, Runner.isCollidable, PlayerPrefs.GetInt("showTutorial"), Run.rightTurns));

            Do("click PauseButton", "click PauseMenuButton", "wait 2", "click AlchemyButton", "wait 1");
            // With the flag at 0, the alchemy tutorial is not shown.
            Assert.Null(Shown("AlchemyTutorialText"));
            Do("click AlchemyBackButton", "wait 0.5", "click TutorialResetButton", "click AlchemyButton", "wait 1");
            // The tutorial reset button re-enables the alchemy tutorial.
            Assert.NotNull(Shown("AlchemyTutorialText"));
            Do("click AlchemyTutorial", "wait 1");
            // Dismissing the alchemy tutorial hides its text and leaves the saved flag at 1.
            Assert.Equal((null, 1), (Shown("AlchemyTutorialText"), PlayerPrefs.GetInt("showTutorial")));
        }
    }
}

// Scene 3, the menu, added to Game by MenuUILoader: the UI canvas (panel manager, interface manager and the
// tutorial controller on its root) with the main menu, the HUD, pause, retry and tutorial-text panels, the
// alchemy, inventory, character, quests and settings pages, the notification, quest popup, modal and fade.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Make = Example.Build;

namespace Example
{
    public static class MenuScene
    {
        /// <summary>
        /// Hud sets this field, and Build reads it when wiring ui.hitPointsText. Hud must therefore
        /// run before that assignment, and each Build overwrites the value.
        /// </summary>
        static Text hitPoints;

        public static void Build()
        {
            Make.Object("MenuEventSystem", null, typeof(EventSystem));
            Transform canvas = Make.Canvas("MenuCanvas");

            // Drawn in this order: the panels, then what shows over them.
            MenuPanel menu = MainMenu(canvas);
            // The HUD is built before the pause panel because Pause looks up the Countdown inside
            // it.
            Panel hud = Hud(canvas);
            // The tutorial page is a 1000x160 strip at y 200 with no back button. Its single text
            // starts on the key "tutorial.jump".
            AnimatorPanel tutorial = Page<AnimatorPanel>("TutorialPanel", canvas, false, 0f, 200f, 1000f, 160f);
            LocalizedText tutorialText = Words("TutorialText", tutorial.transform, 0f, 0f, "tutorial.jump", 1000f, 160f, LocalizedText.Case.Normal);
            Panel pause = Pause(canvas, hud);
            Panel retry = Retry(canvas);
            Panel alchemy = Alchemy(canvas);
            Panel inventory = Inventory(canvas);
            Panel character = Character(canvas);
            Panel quests = Quests(canvas);
            Panel settings = Settings(canvas);

            // The lambdas below capture this variable, not its value, so they see the PanelManager
            // assigned further down. A click only happens after Build has returned.
            PanelManager panels = null;
            Press("AlchemyButton", menu.transform, -400f, -40f, "menu.alchemy", () => panels.ShowPanel(alchemy));
            // Unlike the other menu buttons, the inventory is opened through
            // InterfaceManager.instance, which is looked up when the button is clicked.
            Press("InventoryButton", menu.transform, -200f, -40f, "menu.inventory", () => InterfaceManager.instance.ShowInventoryPanel());
            Press("CharacterButton", menu.transform, 0f, -40f, "menu.character", () => panels.ShowPanel(character));
            Press("QuestsButton", menu.transform, 200f, -40f, "menu.quests", () => panels.ShowPanel(quests));
            Press("SettingsButton", menu.transform, 400f, -40f, "menu.settings", () => panels.ShowPanel(settings));

            // The notification and quest popup get their texts first and are then deactivated.
            // InterfaceManager receives both the objects and their texts below.
            GameObject notification = Make.Ui("Notification", canvas, 0f, 280f, 800f, 80f, typeof(Image));
            LocalizedText notificationText = Words("NotificationText", notification.transform, 0f, 0f, "menu.alchemy.created", 800f, 80f);
            notification.SetActive(false);
            GameObject popup = Make.Ui("QuestPopup", canvas, 0f, 180f, 800f, 160f, typeof(Image));
            LocalizedText popupTitle = Words("QuestPopupTitle", popup.transform, 0f, 40f, "game.popup.quest.title", 800f, 60f);
            LocalizedText popupDescription = Words("QuestPopupDescription", popup.transform, 0f, -30f, "quests.gold", 800f, 60f, LocalizedText.Case.Normal);
            popup.SetActive(false);
            // The modal comes after the popup, and the fade comes after everything, so the fade
            // draws over every other part of the canvas.
            ModalManager modal = Modal(canvas);

            // The fade covers the whole 1280x720 canvas and starts as fully transparent black.
            GameObject fade = Make.Ui("Fade", canvas, 0f, 0f, 1280f, 720f, typeof(Image), typeof(Animator), typeof(FadeManager));
            fade.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            // Both fade clips last 0.3s and are chosen by the "Fade" bool, true for FadeIn and
            // false for FadeOut.
            AnimatorClip fadeIn = BoolClip("Base.FadeIn", "Fade", true, 0.3f, null), fadeOut = BoolClip("Base.FadeOut", "Fade", false, 0.3f, null);
            // The events are placed at 0.3s, the clips' end, so FadeInEnded and FadeOutEnded reach
            // the Fade object's components once each fade finishes.
            fadeIn.events.Add(Make.Event(0.3f, "FadeInEnded"));
            fadeOut.events.Add(Make.Event(0.3f, "FadeOutEnded"));
            // Fade starts in "Base.Clear", a state with no clip.
            Animate(fade, Make.Animations("Base.Clear", fadeIn, fadeOut));

            // Added after the panels, so in a frame the main menu's Escape (quit) is read before the panel
            // manager's Escape (back) reopens the menu: back from a page does not also quit.
            InterfaceManager ui = canvas.gameObject.AddComponent<InterfaceManager>();
            // This method never adds a PanelManager. The lookup depends on one being present on
            // the canvas object once InterfaceManager is there.
            panels = ui.GetComponent<PanelManager>();
            canvas.gameObject.AddComponent<TutorialController>();
            canvas.gameObject.AddComponent<MenuLoaderKiller>();
            ui.menuPanel = menu;
            ui.gamePanel = hud;
            ui.tutorialPanel = tutorial;
            ui.tutorialText = tutorialText;
            ui.pausePanel = pause;
            ui.retryPanel = retry;
            ui.inventoryPanel = inventory;
            // hitPoints was filled by Hud earlier in this method.
            ui.hitPointsText = hitPoints;
            ui.notification = notification;
            ui.notificationText = notificationText;
            ui.questPopup = popup;
            ui.questPopupTitle = popupTitle;
            ui.questPopupDescription = popupDescription;
            ui.modalManager = modal;
            ui.fadeManager = fade.GetComponent<FadeManager>();
        }

        static MenuPanel MainMenu(Transform canvas)
        {
            // The menu covers the full canvas. Its buttons are laid out in two rows, at y 110 for
            // the start button and y -200 for the rest.
            MenuPanel menu = Make.Ui("MenuPanel", canvas, 0f, 0f, 1280f, 720f, typeof(MenuPanel)).GetComponent<MenuPanel>();
            Transform t = menu.transform;
            // The logo has an English and a Polish texture, loaded by name.
            LocalizedImage logo = Make.Ui("GameLogo", t, 0f, 260f, 480f, 140f, typeof(Image), typeof(LocalizedImage)).GetComponent<LocalizedImage>();
            logo.engImage = Make.Texture("logo_en");
            logo.polImage = Make.Texture("logo_pl");
            // Press<T> adds the StartRunButton to the button's object and wires its StartRun
            // method to the click.
            Press<StartRunButton>("StartRunButton", t, 0f, 110f, "menu.start", b => b.StartRun);
            // The Game scene reached straight (opened by name, or after the cutscene) starts its run by itself.
            if (Application.loadedLevel == 2)
            {
                // Application.loadedLevel is read once, when Build runs. Only scene index 2 gets
                // the AutoRunStart object.
                Make.Object("AutoRunStart", t, typeof(AutoRunStart));
            }
            Press<ResetProgressButton>("ResetProgressButton", t, -400f, -200f, "modal.reset.headline", b => b.ResetProgress);
            Press<TutorialResetter>("TutorialResetButton", t, -200f, -200f, "menu.tutorial", b => b.ResetTutorial);
            Press<RateGameButton>("RateGameButton", t, 0f, -200f, "menu.rate", b => b.OpenRate);
            Press<StoreButton>("StoreButton", t, 200f, -200f, "menu.store", b => b.OpenStore);
            // Press<T> returns the handler, so the url is set directly on this OpenUrlButton.
            Press<OpenUrlButton>("WebsiteButton", t, 400f, -200f, "menu.website", b => b.OpenUrl).url = "http://www.example.com/";
            return menu;
        }

        // The HUD: score, coins, hearts, the pause and tonic buttons, and the delayed resume's countdown.
        static Panel Hud(Transform canvas)
        {
            // The HUD has no back button, so the back flag is false.
            AnimatorPanel hud = Page<AnimatorPanel>("GamePanel", canvas, false);
            Transform t = hud.transform;
            Make.Ui("Score", t, -480f, 320f, 300f, 60f, typeof(ScoreDisplayer));
            Make.Ui("Coins", t, -480f, 260f, 300f, 60f, typeof(CoinsDisplayer));
            // The hit-points label is kept in the static field for Build to hand to
            // InterfaceManager.
            hitPoints = Make.Label("HitPoints", t, 0f, 320f, 400f);
            // A null key means no label is added; the button gets only its click sound.
            Press<PauseButton>("PauseButton", t, 580f, 310f, null, b => b.Pause);

            // The tonic button is enlarged to 160x160 after creation. Its blocked icon fills that
            // size and lies over the potion and liquid icons, which are created before it.
            TonicButton tonic = Press<TonicButton>("TonicButton", t, 540f, -240f, null, b => b.TryDrink);
            ((RectTransform)tonic.transform).sizeDelta = new Vector2(160f, 160f);
            tonic.potionIcon = Picture("TonicPotionIcon", tonic.transform, 0f, 0f, 120f, 120f);
            tonic.liquidIcon = Picture("TonicLiquidIcon", tonic.transform, 0f, -20f, 120f, 60f);
            tonic.blockedIcon = Picture("TonicBlockedIcon", tonic.transform, 0f, 0f, 160f, 160f);
            tonic.defaultPotionIcon = Make.Sprite("tonic_empty");
            tonic.defaultLiquidIcon = Make.Sprite("tonic_empty_liquid");

            // The countdown starts with its Text disabled. Pause still finds it, because it
            // searches with includeInactive.
            Make.Ui("ResumeCountdown", t, 0f, 0f, 200f, 200f, typeof(Countdown)).GetComponent<Text>().enabled = false;
            return hud;
        }

        static Panel Pause(Transform canvas, Panel hud)
        {
            PausePanel pause = Page<PausePanel>("PausePanel", canvas, false);
            Transform t = pause.transform;
            // Hud creates exactly one Countdown, so index 0 is that one. Passing true also finds
            // it while the HUD is inactive.
            pause.resumeCountdown = hud.GetComponentsInChildren<Countdown>(true)[0];
            Words("PauseTitle", t, 0f, 220f, "pause.title");
            Press("ResumeButton", t, 0f, 80f, "pause.resume", pause.Resume);
            Press("DelayedResumeButton", t, 0f, -20f, "pause.delayedResume", pause.DelayedResume);
            Press("PauseMenuButton", t, 0f, -120f, "pause.menu", pause.GetComponent<PauseButton>().BackToMenu);
            return pause;
        }

        static Panel Retry(Transform canvas)
        {
            // The retry panel has no back button. Its score and highscore rows pair a label at x
            // -150 with a value Text at x 150.
            RetryPanel retry = Page<RetryPanel>("RetryPanel", canvas, false);
            Transform t = retry.transform;
            Words("RetryTitle", t, 0f, 260f, "retry.title");
            Words("RetryScoreLabel", t, -150f, 170f, "retry.score", 300f);
            retry.scoreText = Make.Label("RetryScore", t, 150f, 170f, 300f);
            Words("RetryHighscoreLabel", t, -150f, 110f, "retry.highscore", 300f);
            retry.highscoreText = Make.Label("RetryHighscore", t, 150f, 110f, 300f);
            Press("ReviveForCoinsButton", t, -200f, 0f, "retry.revive", retry.ReviveForCoins);
            // The revive price and discount sit under the revive-for-coins button, at y -60 and
            // -100.
            retry.priceText = Make.Label("RevivePrice", t, -200f, -60f, 160f, 40f);
            retry.discountText = Make.Label("ReviveDiscount", t, -200f, -100f, 160f, 40f);
            Press("ReviveAfterAdButton", t, 200f, 0f, "retry.reviveAd", retry.ReviveAfterAd);
            Press("RetryMenuButton", t, -200f, -200f, "pause.menu", retry.BackToMenu);
            Press("PlayAgainButton", t, 200f, -200f, "retry.playAgain", retry.PlayAgain);
            return retry;
        }

        // Recipes as AlchemyItems (made from a prefab), and the coins and ingredients at hand.
        static Panel Alchemy(Transform canvas)
        {
            AnimatorPanel page = Page<AnimatorPanel>("AlchemyPanel", canvas, true);
            Transform t = page.transform;
            AlchemyPanel alchemy = page.gameObject.AddComponent<AlchemyPanel>();
            // One ingredient prefab is shared by each recipe row and by the ingredients breakdown.
            GameObject ingredient = Ingredient();
            // The recipe rows go into this 1000x480 vertical layout.
            alchemy.alchemyList = (RectTransform)Make.Ui("AlchemyList", t, 0f, -20f, 1000f, 480f, typeof(VerticalLayoutGroup)).transform;
            alchemy.alchemyItemPrefab = AlchemyItem(ingredient);
            alchemy.ingredientsBreakdown = Make.Ui("IngredientsBreakdown", t, 0f, 290f, 1000f, 80f, typeof(HorizontalLayoutGroup), typeof(IngredientsBreakdown)).GetComponent<IngredientsBreakdown>();
            alchemy.ingredientsBreakdown.ingredientPrefab = ingredient;
            alchemy.ingredientsBreakdown.GetComponent<HorizontalLayoutGroup>().spacing = 110f; // room for the coins' amount
            // The money icon's sprite is loaded by the name "Money". Its amount label sits 70
            // units to the right, inside the spacing set above.
            Transform money = Picture("Money", alchemy.ingredientsBreakdown.transform, -420f, 0f, 60f, 60f).transform;
            Make.Label("MoneyAmount", money, 70f, 0f, 100f);
            Back("AlchemyBackButton", t);
            Overlay("AlchemyTutorial", t, "tutorial.overlay.alchemy");
            return page;
        }

        static GameObject Ingredient()
        {
            // The ingredient is built without a parent and then made into a prefab. It is a 60x60
            // tile with a 40x40 icon above a quantity line.
            IngridientItem item = Make.Ui("Ingredient", null, 0f, 0f, 60f, 60f, typeof(IngridientItem)).GetComponent<IngridientItem>();
            item.icon = Picture("Icon", item.transform, 0f, 10f, 40f, 40f);
            item.quantity = Make.Label("Quantity", item.transform, 0f, -20f, 60f, 20f);
            return Make.Prefab(item.gameObject);
        }

        // A recipe's row: icon, name and description; inside RegularItem (hidden while locked) the
        // ingredients, the mix button and the buyout price; the lock with its level.
        static GameObject AlchemyItem(GameObject ingredient)
        {
            // The row is built without a parent and turned into a prefab that AlchemyPanel
            // receives as alchemyItemPrefab.
            AlchemyItem item = Make.Ui("AlchemyItem", null, 640f, 340f, 1000f, 120f, typeof(AlchemyItem)).GetComponent<AlchemyItem>();
            Transform t = item.transform;
            item.potionIcon = Picture("PotionIcon", t, -440f, 0f, 80f, 100f);
            item.liquidIcon = Picture("LiquidIcon", t, -440f, -20f, 80f, 50f);
            item.potionName = Words("PotionName", t, -150f, 30f, "menu.alchemy.potionName.Item_LesserShieldingTonic", 500f, 40f);
            item.potionDesc = Words("PotionDesc", t, -150f, -10f, "menu.alchemy.potionDescription.Item_LesserShieldingTonic", 500f, 40f, LocalizedText.Case.Normal);
            // RegularItem matches the row's size and holds the ingredients, the mix button and the
            // price tag, so hiding it hides all three together.
            item.regularItem = Make.Ui("RegularItem", t, 0f, 0f, 1000f, 120f);
            item.ingredientsList = (RectTransform)Make.Ui("IngredientsList", item.regularItem.transform, -150f, -45f, 500f, 30f, typeof(HorizontalLayoutGroup)).transform;
            item.ingredientPrefab = ingredient;
            // Only the click sound and label are attached here; this code wires no click action
            // for the mix button.
            item.mixButton = Press("MixButton", item.regularItem.transform, 380f, 10f, "menu.alchemy.mix", null);
            item.buyoutPriceTag = Picture("BuyoutPriceTag", item.regularItem.transform, 380f, -45f, 160f, 30f).gameObject;
            Make.Label("BuyoutPrice", item.buyoutPriceTag.transform, 0f, 0f, 160f, 30f);
            item.lockedOverlay = Picture("LockedOverlay", t, 200f, 0f, 600f, 120f).gameObject;
            // The field takes the plain Text found on the same object as the LocalizedText.
            item.lockedText = Words("LockedText", item.lockedOverlay.transform, 0f, 0f, "menu.alchemy.locked", 600f, 60f).GetComponent<Text>();
            return Make.Prefab(item.gameObject);
        }

        // The bag's list (left), the selected potion (top), three belt slots and the tonic slot (bottom),
        // each slot's icons kept off its centre so a drop on it hits the slot alone; the drag image on top.
        static Panel Inventory(Transform canvas)
        {
            AnimatorPanel page = Page<AnimatorPanel>("InventoryPanel", canvas, true);
            Transform t = page.transform;
            InventoryPanel inventory = page.gameObject.AddComponent<InventoryPanel>();
            // The bag list is a 320x560 vertical layout on the left, at x -420.
            inventory.itemsList = (RectTransform)Make.Ui("InventoryList", t, -420f, 0f, 320f, 560f, typeof(VerticalLayoutGroup)).transform;
            // The list item is built without a parent and becomes the prefab used for each bag
            // entry.
            InventoryListItem listItem = Make.Ui("InventoryListItem", null, 220f, 500f, 280f, 80f, typeof(Image), typeof(InventoryListItem)).GetComponent<InventoryListItem>();
            listItem.icon = Picture("Icon", listItem.transform, -100f, 0f, 60f, 70f);
            listItem.liquidIcon = Picture("Liquid", listItem.transform, -100f, -15f, 60f, 35f);
            listItem.count = Make.Label("Count", listItem.transform, 60f, 0f, 100f);
            listItem.selectionMark = Picture("SelectionMark", listItem.transform, 125f, 0f, 20f, 60f).gameObject;
            inventory.listItemPrefab = Make.Prefab(listItem.gameObject);

            inventory.itemSelector = Make.Ui("ItemSelector", t, 150f, 200f, 800f, 160f, typeof(InventoryItemSelector)).GetComponent<InventoryItemSelector>();
            inventory.itemSelector.potionName = Words("SelectedPotionName", inventory.itemSelector.transform, 0f, 40f, "menu.alchemy.potionName.Item_LesserShieldingTonic", 800f, 60f);
            inventory.itemSelector.potionDesc = Words("SelectedPotionDesc", inventory.itemSelector.transform, 0f, -30f, "menu.alchemy.potionDescription.Item_LesserShieldingTonic", 800f, 60f, LocalizedText.Case.Normal);

            Words("BeltLabel", t, 0f, -60f, "inventory.belt", 600f, 40f, LocalizedText.Case.Normal);
            for (int i = 1; i <= 3; i++)
            {
                // With x = -160 + 160·i, the three belt slots sit at x 0, 160 and 320, all at y
                // -160 and all limited to Brew. The tonic slot follows at x 500.
                Slot("BeltSlot" + i, t, -160f + 160f * i, -160f, inventory, PotionType.Brew);
            }
            Words("TonicLabel", t, 500f, -60f, "inventory.tonic", 200f, 40f);
            Slot("TonicSlot", t, 500f, -160f, inventory, PotionType.Tonic);

            // The inventory page has its own StartRunButton, beside the back button and separate
            // from the main menu's.
            Press<StartRunButton>("InventoryRunButton", t, 500f, -290f, "menu.start", b => b.StartRun);
            Back("InventoryBackButton", t);
            Overlay("InventoryTutorial", t, "tutorial.overlay.inventory");

            // The drag item is created last on the page, so it draws over the list and slots. It
            // is hidden until a drag starts.
            inventory.dragItem = Make.Ui("DragItem", t, 0f, 0f, 80f, 100f, typeof(InventoryDragItem)).GetComponent<InventoryDragItem>();
            inventory.dragItem.icon = Picture("DragIcon", inventory.dragItem.transform, 0f, 0f, 80f, 100f);
            inventory.dragItem.liquidIcon = Picture("DragLiquid", inventory.dragItem.transform, 0f, -25f, 80f, 50f);
            inventory.dragItem.gameObject.SetActive(false);
            return page;
        }

        static void Slot(string name, Transform parent, float x, float y, InventoryPanel inventory, PotionType type)
        {
            // Each slot is 120x140.
            GameObject go = Make.Ui(name, parent, x, y, 120f, 140f, typeof(Image), typeof(InventoryBeltSlot));
            InventoryBeltSlot slot = go.GetComponent<InventoryBeltSlot>();
            slot.inventoryPanel = inventory;
            slot.allowedPotionType = type;
            // The sprites are loaded by the slot's name plus a suffix, so "BeltSlot1" looks for
            // "BeltSlot1Icon", "BeltSlot1Liquid" and so on.
            slot.icon = Picture(name + "Icon", go.transform, 0f, 40f, 80f, 50f);
            slot.liquidIcon = Picture(name + "Liquid", go.transform, 0f, 35f, 80f, 30f);
            // The open and closed markers share one spot at y -50. The open marker is kept as a
            // GameObject and the closed one as an Image.
            slot.open = Picture(name + "Open", go.transform, 0f, -50f, 100f, 30f).gameObject;
            slot.closed = Picture(name + "Closed", go.transform, 0f, -50f, 100f, 30f);
            // The unequip button has no click action here. It is resized to 30x30 at (50, 60),
            // which reaches the slot's top-right corner at (60, 70).
            slot.unequipButton = Press(name + "Unequip", go.transform, 50f, 60f, null, null);
            ((RectTransform)slot.unequipButton.transform).sizeDelta = new Vector2(30f, 30f);
        }

        static Panel Character(Transform canvas)
        {
            AnimatorPanel page = Page<AnimatorPanel>("CharacterPanel", canvas, true);
            Transform t = page.transform;
            CharacterPanel character = page.gameObject.AddComponent<CharacterPanel>();
            Words("CharacterLevelLabel", t, -400f, 300f, "character.level", 200f);
            // The level and progress are plain Texts; only their captions are localized.
            character.levelText = Make.Label("CharacterLevel", t, -250f, 300f, 100f);
            character.progressText = Make.Label("CharacterProgress", t, -400f, 240f, 300f);
            Words("StatPointsLabel", t, 0f, 300f, "character.points", 300f);
            character.pointsText = Make.Label("StatPoints", t, 200f, 300f, 100f);
            character.topSkillName = Words("TopSkillName", t, 0f, 240f, "character.stats.thoughness", 250f);
            character.topSkillRank = Words("TopSkillRank", t, 250f, 240f, "character.rank.1", 250f);
            character.secondSkillName = Words("SecondSkillName", t, 0f, 190f, "character.stats.alchemic", 250f);
            character.secondSkillRank = Words("SecondSkillRank", t, 250f, 190f, "character.rank.1", 250f);
            // The loop casts 0 to 4 to Skills.Type, one row per value. Row y is 100 - 80·i: 100,
            // 20, -60, -140, -220.
            for (int i = 0; i < 5; i++)
            {
                Skills.Type stat = (Skills.Type)i;
                SkillItem skill = Make.Ui("Skill" + stat, t, 0f, 100f - 80f * i, 1000f, 70f, typeof(SkillItem)).GetComponent<SkillItem>();
                skill.stat = stat;
                // The key is built from the lowercased enum name. A value named "Speed" would give
                // "character.stats.speed" for the headline and "character.stats.speedDesc" for the
                // description.
                string key = "character.stats." + stat.ToString().ToLower();
                skill.headline = Words(stat + "Name", skill.transform, -380f, 0f, key, 220f);
                skill.description = Words(stat + "Desc", skill.transform, 0f, 0f, key + "Desc", 520f, 70f, LocalizedText.Case.Normal);
                skill.levelLabel = Make.Label(stat + "Level", skill.transform, 320f, 0f, 80f);
                // The plus button has no click action here and is resized to 60x60 at the row's
                // right end.
                skill.plusButton = Press(stat + "Plus", skill.transform, 430f, 0f, null, null);
                ((RectTransform)skill.plusButton.transform).sizeDelta = new Vector2(60f, 60f);
            }
            Press("ResetSkillsButton", t, 200f, -300f, "character.resetSkills", character.ResetSkills);
            character.assignCostText = Make.Label("AssignCost", t, 340f, -300f, 100f);
            Back("CharacterBackButton", t);
            Overlay("CharacterTutorial", t, "tutorial.overlay.character");
            return page;
        }

        static Panel Quests(Transform canvas)
        {
            AnimatorPanel page = Page<AnimatorPanel>("QuestsPanel", canvas, true);
            Transform t = page.transform;
            QuestsPanel quests = page.gameObject.AddComponent<QuestsPanel>();
            // The three arrays are allocated at length 3 and filled by the loop, so index i in
            // each refers to the same quest.
            quests.questDescriptions = new LocalizedText[3];
            quests.questProgress = new Text[3];
            quests.questRewards = new LocalizedText[3];
            for (int i = 0; i < 3; i++)
            {
                // Rows sit at y 220, 80 and -60. Each reward line is 50 units below its quest.
                float y = 220f - 140f * i;
                quests.questDescriptions[i] = Words("Quest" + i, t, -150f, y, "quests.gold", 800f, 60f, LocalizedText.Case.Normal);
                quests.questProgress[i] = Make.Label("Quest" + i + "Progress", t, 400f, y, 200f);
                quests.questRewards[i] = Words("Quest" + i + "Reward", t, -150f, y - 50f, "quests.reward.coins", 800f, 40f, LocalizedText.Case.Normal);
            }
            Press("NewQuestsButton", t, 200f, -250f, "quests.newQuests", quests.BuyNewQuests);
            quests.newQuestsCostText = Make.Label("NewQuestsCost", t, 340f, -250f, 100f);
            Back("QuestsBackButton", t);
            Overlay("QuestsTutorial", t, "tutorial.overlay.quests");
            return page;
        }

        static Panel Settings(Transform canvas)
        {
            AnimatorPanel page = Page<AnimatorPanel>("SettingsPanel", canvas, true);
            Transform t = page.transform;
            SettingsPanel settings = page.gameObject.AddComponent<SettingsPanel>();
            settings.soundToggle = Switch("SoundToggle", t, 220f, "settings.sound");
            settings.musicToggle = Switch("MusicToggle", t, 130f, "settings.music");
            // Quality does not roll over at its ends, while Language does.
            settings.qualitySelect = Select("Quality", t, 40f, "settings.quality", false);
            settings.languageSelect = Select("Language", t, -50f, "settings.language", true);
            foreach (string language in new[] { "en", "pl" })
            {
                // "en" is placed at x -100 and "pl" at x 100, both at y -140. Each button's label
                // key is "language." plus its code.
                LanguageChoose choose = Press<LanguageChoose>("Language." + language, t, language == "en" ? -100f : 100f, -140f, null, b => b.OnClick);
                choose.Language = language;
                Words("Language." + language + "Label", choose.transform, 0f, 0f, "language." + language, 160f, 80f, LocalizedText.Case.Normal);
            }
            Press<PlayerPrefsResetter>("PlayerPrefsResetter", t, 0f, -240f, "settings.deleteData", b => b.ResetPlayerPrefs);
            Back("SettingsBackButton", t);
            return page;
        }

        static SwitchToggle Switch(string name, Transform parent, float y, string key)
        {
            // The label sits at x -200 and the control at x 100 on the same y.
            Words(name + "Label", parent, -200f, y, key, 300f);
            SwitchToggle toggle = Make.Ui(name, parent, 100f, y, 120f, 60f, typeof(SwitchToggle)).GetComponent<SwitchToggle>();
            toggle.enabledGraphic = Make.Sprite("switch_on");
            toggle.disabledGraphic = Make.Sprite("switch_off");
            // Fresh UnityEvents replace whatever the toggle held. Only OnTurnOn gets the "Click"
            // sound; OnTurnOff is left without listeners.
            toggle.OnTurnOn = new UnityEvent();
            toggle.OnTurnOff = new UnityEvent();
            PlaySoundByName sound = toggle.gameObject.AddComponent<PlaySoundByName>();
            sound.clipName = "Click";
            toggle.OnTurnOn.AddListener(sound.Play);
            return toggle;
        }

        static UISelect Select(string name, Transform parent, float y, string key, bool rollable)
        {
            Words(name + "Label", parent, -200f, y, key, 300f);
            // The control is 400 wide. Its prev and next buttons at x ±160 frame a 240-wide value
            // Text.
            UISelect select = Make.Ui(name + "Select", parent, 100f, y, 400f, 60f, typeof(UISelect)).GetComponent<UISelect>();
            select.isRollable = rollable;
            // The prev and next buttons have no click action here.
            select.prevButton = Press(name + "Prev", select.transform, -160f, 0f, null, null);
            select.nextButton = Press(name + "Next", select.transform, 160f, 0f, null, null);
            ((RectTransform)select.prevButton.transform).sizeDelta = ((RectTransform)select.nextButton.transform).sizeDelta = new Vector2(60f, 60f);
            select.valueText = Make.Label(name + "Value", select.transform, 0f, 0f, 240f);
            return select;
        }

        // The dialog: headline, text, confirm and cancel, faded in and out (its CanvasGroup's alpha) by the Animator's "Open" bool.
        static ModalManager Modal(Transform canvas)
        {
            // The modal's alpha starts at 0, so it is invisible while in "Base.Closed".
            GameObject go = Make.Ui("Modal", canvas, 0f, 0f, 800f, 400f, typeof(Image), typeof(CanvasGroup), typeof(Animator), typeof(ModalManager));
            go.GetComponent<CanvasGroup>().alpha = 0f;
            // "Base.Open" plays when Open is true. "Base.Closing" plays when Open is false and
            // then moves to "Base.Closed".
            AnimatorClip open = BoolClip("Base.Open", "Open", true, 0.25f, null), closing = BoolClip("Base.Closing", "Open", false, 0.25f, "Base.Closed");
            // The curves fade alpha from 0 to 1 over 0.25s on open, and from 1 back to 0 on
            // closing.
            open.curves.Add(Make.Curve("CanvasGroup.alpha", 0f, 0f, 0.25f, 1f));
            closing.curves.Add(Make.Curve("CanvasGroup.alpha", 0f, 1f, 0.25f, 0f));
            Animate(go, Make.Animations("Base.Closed", open, closing));
            ModalManager modal = go.GetComponent<ModalManager>();
            // The headline and text start on the reset dialog's keys.
            modal.headline = Words("ModalHeadline", go.transform, 0f, 140f, "modal.reset.headline", 700f);
            modal.text = Words("ModalText", go.transform, 0f, 40f, "modal.reset.desc", 700f, 120f, LocalizedText.Case.Normal);
            modal.confirmButton = Make.Button("ModalConfirm", go.transform, -150f, -130f);
            Words("ModalConfirmLabel", modal.confirmButton.transform, 0f, 0f, "Reset", 160f, 80f);
            modal.cancelButton = Make.Button("ModalCancel", go.transform, 150f, -130f);
            Words("ModalCancelLabel", modal.cancelButton.transform, 0f, 0f, "common.cancel", 160f, 80f);
            return modal;
        }

        // A page of the canvas (screen-sized unless given), opened and closed by its Animator's "Open" bool in
        // unscaled time, so it also closes while the game is paused.
        static T Page<T>(string name, Transform canvas, bool back, float x = 0f, float y = 0f, float width = 1280f, float height = 720f) where T : Panel
        {
            // Every page gets an Animator and its Panel type T. The width and height default to
            // the full canvas.
            GameObject go = Make.Ui(name, canvas, x, y, width, height, typeof(Animator), typeof(T));
            // A page starts in "Base.Hidden". It opens when Open turns true and, once it turns
            // false, closes and returns to "Base.Hidden" after 0.25s.
            Animate(go, Make.Animations("Base.Hidden", BoolClip("Base.Open", "Open", true, 0.25f, null), BoolClip("Base.Close", "Open", false, 0.25f, "Base.Hidden")));
            T panel = go.GetComponent<T>();
            // back only sets the panel's backButton flag. The actual back button is added
            // separately through Back.
            panel.backButton = back;
            return panel;
        }

        /// <summary>
        /// The pages, the modal and the fade all get their controllers through this method, so all
        /// of them run in unscaled time.
        /// </summary>
        static void Animate(GameObject go, RuntimeAnimatorController controller)
        {
            Animator animator = go.GetComponent<Animator>();
            animator.runtimeAnimatorController = controller;
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        }

        static AnimatorClip BoolClip(string state, string boolName, bool value, float length, string next)
        {
            // The clip is built with null as its third argument. The bool name and value then
            // decide when the clip's state is entered.
            AnimatorClip clip = Make.Clip(state, length, null, next);
            clip.boolName = boolName;
            clip.boolValue = value;
            return clip;
        }

        // Sub-pages go back to the main menu.
        static void Back(string name, Transform page)
        {
            // The back button sits at the top-left (-540, 300). It reaches the menu through
            // InterfaceManager.instance, resolved at click time.
            Press(name, page, -540f, 300f, "menu.back", () => InterfaceManager.instance.ShowMenuPanel());
        }

        // Shown once over its page while the tutorial is due; a tap hides it.
        static void Overlay(string name, Transform page, string key)
        {
            // The overlay covers the full page and starts at alpha 0. Its text sits near the
            // bottom, at y -320.
            GameObject go = Make.Ui(name, page, 0f, 0f, 1280f, 720f, typeof(Image), typeof(CanvasGroup), typeof(TutorialOverlay));
            go.GetComponent<CanvasGroup>().alpha = 0f;
            Words(name + "Text", go.transform, 0f, -320f, key, 1000f, 60f, LocalizedText.Case.Normal);
        }

        // A button with its click sound and, given a key, its label.
        static Button Press(string name, Transform parent, float x, float y, string key, UnityAction onClick)
        {
            // onClick may be null, since many callers pass null; it is handed to Make.Button
            // unchanged.
            Button button = Make.Button(name, parent, x, y, onClick);
            ButtonClickSound sound = button.gameObject.AddComponent<ButtonClickSound>();
            sound.soundName = "Click";
            // Every button made here plays "Click" at half volume.
            sound.volume = 0.5f;
            if (key != null)
            {
                // The label fills a 160x80 area centred on the button.
                Words(name + "Label", button.transform, 0f, 0f, key, 160f, 80f);
            }
            return button;
        }

        // A button handled by its own component T (a StartRunButton, PauseButton ...), as the inspector wires them.
        static T Press<T>(string name, Transform parent, float x, float y, string key, Func<T, UnityAction> onClick) where T : Component
        {
            // The base Press is called with no action. The listener is then added through
            // onClick(handler), which runs once during the build and binds the method to this
            // handler instance.
            Button button = Press(name, parent, x, y, key, null);
            T handler = button.gameObject.AddComponent<T>();
            button.onClick.AddListener(onClick(handler));
            // The handler is returned so callers can set its fields, such as url or Language.
            return handler;
        }

        // A Text whose words come from the language files.
        static LocalizedText Words(string name, Transform parent, float x, float y, string key, float width = 600f, float height = 60f, LocalizedText.Case textCase = LocalizedText.Case.UPPER)
        {
            // By default a text is 600x60 in UPPER case.
            LocalizedText text = Make.Ui(name, parent, x, y, width, height).AddComponent<LocalizedText>();
            text.Key = key;
            text.textCase = textCase;
            return text;
        }

        static Image Picture(string name, Transform parent, float x, float y, float width, float height)
        {
            Image image = Make.Ui(name, parent, x, y, width, height, typeof(Image)).GetComponent<Image>();
            // The sprite is loaded by the object's own name, so "TonicPotionIcon" looks for a
            // sprite called "TonicPotionIcon".
            image.sprite = Make.Sprite(name);
            return image;
        }
    }
}

/*
 * Scripted checks of the run itself: starting, track placement and removal, moves, collectibles,
 * traps and hit points, revives, pausing, tonics, belt brews and difficulty scaling. Tests seed
 * PlayerPrefs and sometimes place prefab copies or short-lived trap objects near the runner before
 * starting. They then drive input through Do and Until and read the runner, the run statistics,
 * the HUD labels and singletons. The helpers find the placed pieces and the start slot, lay
 * prefabs, bump the runner with a trap, and compare positions within 0.05.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    // The run (scene Game): jobs J1 to J9 and the rules under them.
    public class RunTests : World
    {
        // The placed track pieces, oldest first.
        static Transform[] Pieces()
        {
            // Track pieces are recognised as root objects named "(Clone)" that have a
            // NextSlotDummy child. The Start- and End-named setup objects are not clones, so they
            // are left out.
            return Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name.EndsWith("(Clone)") && t.FindChild("NextSlotDummy") != null).ToArray();
        }

        /// <summary>
        /// The point where the first placed piece must begin.
        /// </summary>
        static Vector3 StartSlot => Find("StartingSetup").transform.FindChild("NextSlotDummy").position;

        // Copies of the game's prefabs on the start's straight (a piece's obstacle stands 10 m in).
        static void Lay(GameObject prefab, params float[] zs)
        {
            foreach (float z in zs)
                Object.Instantiate(prefab, new Vector3(0f, 0f, z), Quaternion.identity);
        }

        // A trap put on the runner for a frame.
        static void Bump(string tag, bool deadly = false)
        {
            // A BoxCollider with a TrackCollider, tagged as the given trap type and placed at the
            // runner's position. It exists for 0.03 s before it is destroyed.
            var trap = new GameObject("Trap", typeof(BoxCollider), typeof(TrackCollider)) { tag = tag };
            trap.GetComponent<TrackCollider>().instadDeath = deadly;
            trap.transform.position = At;
            Do("wait 0.03");
            Object.Destroy(trap);
        }

        static void Near(Vector3 expected, Vector3 actual)
        {
            // The failure message shows both vectors.
            Assert.True((expected - actual).magnitude < 0.05f, expected + " != " + actual);
        }

        [Fact]
        public void J1_TheStartButtonStartsARunThatSpeedsUpAndScores()
        {
            Start();
            Do("click StartRunButton", "wait 2");
            float speed = DifficultyScaler.instance.currentSpeed;
            Do("wait 3");
            // The score shown is twice the whole metres run.
            Assert.Equal(("GamePanel", "0", (2 * (int)Run.distance).ToString()), (Shown("panels"), Shown("Coins"), Shown("Score")));
            Assert.True(ThirdPersonCamera.instance.camera.enabled && SoundManager.instance.gameMusic.isPlaying && !SoundManager.instance.menuMusic.isPlaying);
            Assert.True(QuestController.instance.GetCurrentQuestInRun(2).isActive);
            // The speed read after 2 s must be above 6 and at least 0.01 below the speed 3 s
            // later, so the run has sped up and is still speeding up.
            Assert.InRange(speed, 6.01f, DifficultyScaler.instance.currentSpeed - 0.01f);
            Assert.InRange(Run.distance, 25f, 35f);
            // The runner's z position matches the distance to one decimal place.
            Assert.Equal(Run.distance, At.z, 1);

            Host.Reset();
            Start("Game"); // the Game scene opened straight: AutoRunStart starts the run
            Do("wait 1");
            Assert.True(Runner.startRun && Runner.realSpeed > 0f && Shown("panels") == "GamePanel");
        }

        [Fact]
        public void J2_TheTrackIsLaidAheadWithCollectiblesAndTakenAwayBehind()
        {
            PlayerPrefs.SetString("characterStats", "9,1,1,0,0"); // five hit points, no trap avoided
            Start();
            Transform[] pieces = Pieces();
            Vector3 slot = StartSlot;
            Assert.Equal(8, pieces.Length);
            for (int i = 0; i < pieces.Length; i++)
            {
                Near(slot, pieces[i].position);
                // A piece is an empty hallway exactly when its 1-based position is a multiple of
                // the interval. With an interval of 3, pieces 2 and 5 (0-based) are empty.
                Assert.Equal((i + 1) % PrefabPlacer.instance.emptyHallwaysInterval == 0, pieces[i].name == "HallwayEmpty(Clone)");
                // Every collectible slot holds exactly one collectible.
                Assert.All(pieces[i].GetComponentsInChildren<Transform>().Where(t => t.name == "CollectibleSlot"), s => Assert.Single(s.GetComponentsInChildren<Collectible>()));
                // Each piece must start where the previous one's NextSlotDummy is.
                slot = pieces[i].FindChild("NextSlotDummy").position;
            }
            Do("click StartRunButton");
            Until(() => pieces[0] == null, steer: true);
            Assert.Equal(8, Pieces().Length);
            // Removing the oldest piece lays a new one at the end slot of the former last piece,
            // which keeps the count at 8.
            Near(slot, Pieces()[7].position);

            Do("click PauseButton", "click PauseMenuButton", "wait 2");
            Assert.True(Find("StartingSetup") != null && Pieces()[0].name != pieces[1].name);
            Near(StartSlot, Pieces()[0].position);
            // Going back to the menu rebuilds the start and puts the runner back at (0, 1, 0).
            Near(new Vector3(0f, 1f, 0f), At);

            Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "6"); // a seed whose pieces turned back over the start
            Host.Reset();
            Start();
            // With this seed, no piece may lie behind the start slot by 1 m or more.
            Assert.All(Pieces(), p => Assert.True(p.position.z > StartSlot.z - 1f, p.name + " at " + p.position));
        }

        [Fact]
        public void J3_KeysAndSwipesChangeLanesJumpSlideAndTurn()
        {
            Start();
            Do("click StartRunButton", "wait 1", "key LeftArrow");
            Assert.NotNull(Find("Sound: Line"));
            Do("wait 0.6");
            // The left lane is at x = -2.
            Assert.Equal(-2f, At.x, 1);
            Do("swipe right", "wait 0.6");
            // The swipe right returns to the middle lane. Each direction is counted once.
            Assert.Equal((0f, 1, 1), ((float)System.Math.Round(At.x, 1), Run.moveLefts, Run.moveRights));

            Do("swipe up", "wait 0.2");
            // A jump rises above 2 and plays a jump sound.
            Assert.True(Find("Sound: Jumps.Jump1") != null && Runner.height > 2f);
            Do("wait 0.6");
            Assert.True(Find("LandingSmoke(Clone)") != null && Runner.height < 1.05f);
            Do("key DownArrow", "wait 0.4");
            // A slide drops the runner below 0.55 and shows the slide smoke.
            Assert.True(Find("AssGrindSmoke(Clone)") != null && Runner.height < 0.55f);

            Until(() => At.x > 3f, steer: true);
            // Steering until x passes 3 takes a right turn, which faces the runner 90 degrees.
            Assert.Equal((0, 1, 90f), (Run.leftTurns, Run.rightTurns, (float)System.Math.Round(Runner.transform.eulerAngles.y)));
            Assert.True(Find("Lantern").GetComponent<Animation>().isPlaying && Find("Cape").GetComponent<Animation>().enabled);
        }

        [Fact]
        public void J4_CoinsPursesAndIngredientsAreCollectedAndKeptAfterTheRun()
        {
            Start();
            Lay(GameScene.coin, 10f);
            Lay(GameScene.purse, 14f);
            Lay(GameScene.ingredients[2], 18f);
            Do("click StartRunButton");
            Until(() => At.z > 18.5f);
            Assert.True(Find("CollectIngredient(Clone)") != null && Find("Sound: Ingredient") != null);
            Do("wait 0.1");
            int coins = Run.coinsCollected, kiryt = Run.collectedIngredientsByType[2];
            // The coin and purse sit in the middle lane at 10 and 14 m, and the ingredient at 18
            // m.
            Assert.InRange(coins, 3, 4); // a coin and a purse of two or three
            Assert.InRange(kiryt, 1, 2);
            // The ingredient value counts the ingredients collected, and the HUD shows the coin
            // count.
            Assert.Equal((kiryt, coins.ToString()), (Run.collectedIngredientsValue, Shown("Coins")));
            // Nothing collectible is left behind the runner.
            Assert.DoesNotContain(Object.FindObjectsOfType<Collectible>(), c => c.transform.position.z < 19f);

            Until(() => Runner.IsDead);
            Do("click RetryMenuButton", "wait 2");
            // On retry, the run's coins and ingredients move into the inventory, and the coins are
            // saved.
            Assert.Equal((coins, coins, kiryt), (Inventory.numOfCoins, PlayerPrefs.GetInt("inventoryCoins"), Inventory.ingredientsPocket[2].quantity));
        }

        [Fact]
        public void J5_TrapsCostHitPointsShownOnTheHudAndTheLastOneKills()
        {
            PlayerPrefs.SetString("characterStats", "3,1,1,0,0"); // two hit points, no trap avoided
            Start();
            // Two start-straight copies at 10 and 20 m put their obstacles at 20 and 30 m.
            Lay(GameScene.hallways[0], 10f, 20f); // logs across the lanes at 20 and 30 m
            Do("click StartRunButton");
            Assert.Equal("♥♥", Shown("HitPoints"));
            Until(() => Run.stumbles > 0);
            // The first log costs one heart and is counted as a physical trap.
            Assert.Equal(("♥♡", 1, false), (Shown("HitPoints"), Run.physicalTrapStumbles, Runner.IsDead));
            Until(() => Runner.IsDead);
            Assert.Equal((0, 2), (CharacterHitPoints.Instance.hitPoints, Run.stumbles));
            // The second log, near 30 m, takes the last hit point.
            Assert.InRange(At.z, 28f, 31f);
            Do("wait 0.5");
            Assert.Equal("RetryPanel", Shown("panels"));
        }

        [Fact]
        public void TrapsAreAvoidedBySkillHitsAreShieldedBrieflyAndDeadlyTrapsKillAtOnce()
        {
            PlayerPrefs.SetString("characterStats", "41,1,1,40,0"); // 21 hit points; physical traps avoided nine times in ten, others never
            Start();
            Do("click StartRunButton", "wait 1");
            Bump("NonphysicalTrap");
            Bump("NonphysicalTrap"); // within the micro shield
            // The first bump costs 1 of 21. The second, inside the micro shield, costs nothing and
            // is not counted.
            Assert.Equal((20, 1, 1), (CharacterHitPoints.Instance.hitPoints, Run.stumbles, Run.nonphysicalTrapStumbles));
            for (int i = 0; i < 20; i++)
            {
                // Waiting 0.4 s between bumps lets the micro shield run out.
                Do("wait 0.4");
                Bump("PhysicalTrap");
            }
            int avoided = log.Count(l => l == "Avoided trap");
            Assert.InRange(avoided, 14, 20);
            // Every bump counts as a stumble, 1 + 20 = 21, but only unavoided physical bumps cost
            // a point. 20 - (20 - avoided) leaves hit points equal to avoided.
            Assert.Equal((avoided, 20 - avoided, 21), (CharacterHitPoints.Instance.hitPoints, Run.physicalTrapStumbles, Run.stumbles));
            Do("wait 0.4");
            Bump("NonphysicalTrap");
            Bump("PhysicalTrap", deadly: true); // kills within the micro shield
            // The nonphysical bump takes one point. The deadly one then kills even inside the
            // micro shield.
            Assert.Equal((true, avoided - 1), (Runner.IsDead, CharacterHitPoints.Instance.hitPoints));
        }

        [Fact]
        public void J6_ARevivePaidInCoinsRunsOnUnderAShieldAndPlayingAgainOpensTheInventory()
        {
            PlayerPrefs.SetInt("inventoryCoins", 1000);
            Start();
            Do("click StartRunButton");
            Until(() => Runner.IsDead);
            Do("wait 0.5");
            // The first revive costs 250 with no discount, and the retry screen shows the run's
            // score.
            Assert.Equal(("RetryPanel", "250", "", Run.score.ToString()), (Shown("panels"), Shown("RevivePrice"), Shown("ReviveDiscount"), Shown("RetryScore")));
            Do("click ReviveForCoinsButton", "wait 0.1");
            // 1000 - 250 = 750. The revived runner is not collidable while the shield lasts.
            Assert.Equal((750, false, true), (Inventory.numOfCoins, Runner.isCollidable, Find("ReviveShield(Clone)") != null));
            Assert.InRange(At.z, 0f, 1f);
            Do("wait 1");
            Assert.Equal(("GamePanel", 1, false), (Shown("panels"), Run.revives, Runner.IsDead));
            Assert.True(Runner.realSpeed > 0f);

            Until(() => Runner.IsDead);
            Do("wait 0.5");
            // The second revive costs 500.
            Assert.Equal("500", Shown("RevivePrice"));
            Animator fade = Find("Fade").GetComponent<Animator>();
            Do("click PlayAgainButton", "wait 0.2");
            Assert.True(fade.GetBool("Fade"));
            Do("wait 2");
            Assert.Equal(("InventoryPanel", false), (Shown("panels"), fade.GetBool("Fade")));
            // Playing again fades out, opens the inventory and puts the runner back at the start.
            Near(new Vector3(0f, 1f, 0f), At);
        }

        [Fact]
        public void GreedTakesItsDiscountOffTheRevivePriceAndCoinsMustCoverIt()
        {
            PlayerPrefs.SetString("characterStats", "1,1,12,1,1");
            Start();
            Do("click StartRunButton");
            Until(() => Runner.IsDead);
            Do("wait 0.5", "click ReviveForCoinsButton");
            // Greed 12 takes 100 off: 250 - 100 = 150. With no coins the revive is refused and the
            // runner stays dead.
            Assert.Equal(("150", "-100", "NOT ENOUGH COINS!", true), (Shown("RevivePrice"), Shown("ReviveDiscount"), Shown("NotificationText"), Runner.IsDead));
        }

        [Fact]
        public void J7_PauseStopsTheRunUntilResumedAtOnceOrAfterTheCountdown()
        {
            Start();
            Do("click StartRunButton", "wait 1", "click PauseButton");
            float z = At.z;
            Do("wait 1", "key LeftArrow");
            // While paused, time is frozen, the runner does not move and the lane key is ignored.
            Assert.Equal(("PausePanel", 0f, z, 0), (Shown("panels"), Time.timeScale, At.z, Run.moveLefts));
            Do("click ResumeButton", "wait 0.5");
            Assert.Equal(("GamePanel", 1f, true), (Shown("panels"), Time.timeScale, At.z > z));

            Do("click PauseButton", "wait 0.5", "click DelayedResumeButton", "wait 1.5");
            // 1.5 s into the delayed resume, the countdown shows 1 and time is still stopped.
            Assert.Equal(("1", 0f), (Shown("ResumeCountdown"), Time.timeScale));
            Do("wait 0.8");
            // 0.8 s later, the countdown is gone and time runs again.
            Assert.Equal((null, 1f), (Shown("ResumeCountdown"), Time.timeScale));

            Do("click PauseButton", "click PauseMenuButton", "wait 2");
            Assert.Equal("MenuPanel", Shown("panels"));
            Do("key Escape");
            // Escape in the menu asks the host to quit.
            Assert.True(Host.quitRequested);
        }

        [Fact]
        public void J8_TheTonicIsDrunkOnceItsWillScaledCooldownIsOverAndItsShieldAbsorbsHits()
        {
            PlayerPrefs.SetString("characterStats", "1,1,1,1,10"); // will 10 halves the cooldown
            PlayerPrefs.SetString("inventoryTonic", "Item_ShieldingTonic.1,");
            Start();
            Do("click StartRunButton", "wait 1", "click TonicButton");
            // The tonic cannot be drunk 1 s into the run: the runner stays collidable and the
            // blocked icon shows.
            Assert.True(Runner.isCollidable && Find("TonicBlockedIcon") != null);
            Do("wait 4.2");
            Assert.Null(Find("TonicBlockedIcon"));
            Do("doubletap");
            // Drinking starts the shield and turns off collision.
            Assert.True(!Runner.isCollidable && Find("ReviveShield(Clone)") != null);
            Do("wait 1.5");
            // Half of 30 s is 15 s, and 1.5 / 15 = 0.1.
            Assert.Equal(0.1f, Find("TonicButton").GetComponent<Image>().fillAmount, 2); // 1.5 s of 30 s less half
            for (int i = 0; i < 3; i++)
                Bump("PhysicalTrap");
            Do("wait 0.1");
            // The shield absorbs all three bumps: no stumble, hit points unchanged, collision back
            // on.
            Assert.Equal((true, 1, 0), (Runner.isCollidable, CharacterHitPoints.Instance.hitPoints, Run.stumbles));
            Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "ShieldAbsorb(Clone)"));
        }

        [Fact]
        public void TonicsPullCollectiblesSlowTimeHealAndEaseTheDifficulty()
        {
            PlayerPrefs.SetString("characterStats", "3,1,1,0,0"); // two hit points, no trap avoided
            Start();
            Do("click StartRunButton", "wait 3");
            // Drink calls the potion's OnDrink directly, without the button or its cooldown.
            void Drink(string tonic) => CookBook.Instance.FindPotion(tonic).OnDrink();
            Drink("Item_MagnetTonic");
            Object.Instantiate(GameScene.coin, At + new Vector3(2f, 0f, 4f), Quaternion.identity);
            Do("wait 0.5");
            // The magnet pulls in a coin set 2 m to the side.
            Assert.Equal(1, Run.coinsCollected);

            Bump("NonphysicalTrap");
            Assert.Equal("♥♡", Shown("HitPoints"));
            Drink("Item_LesserRegenerationTonic");
            // The regeneration tonic restores the heart lost to the bump.
            Assert.Equal("♥♥", Shown("HitPoints"));

            float scale = DifficultyScaler.instance.scale;
            Drink("Item_StuntmanPikeTonic");
            // The stuntman pike tonic multiplies the difficulty scale by 0.65 and spawns a pike.
            Assert.Equal(scale * 0.65f, DifficultyScaler.instance.scale, 4);
            Assert.NotNull(Find("StuntmanPike(Clone)"));

            Drink("Item_TimebendingTonic");
            Do("wait 2.5");
            // The timebending tonic halves time, lowers the music pitch and tints the screen.
            Assert.Equal((0.5f, 0.6f, 0.35f), (Time.timeScale, SoundManager.instance.gameMusic.pitch, Find("Tint").GetComponent<Image>().color.a));
            // Sounds started during the effect play at half pitch.
            Assert.Equal(0.5f, SoundManager.instance.Play("Coin").GetComponent<AudioSource>().pitch);
        }

        [Fact]
        public void J9_BeltBrewsRaiseSkillsForOneRun()
        {
            PlayerPrefs.SetString("inventoryBelt", "Item_StoneskinBrew.2,Item_CatpawBrew.3,");
            Start();
            Do("click StartRunButton", "wait 0.5");
            Skills skills = CharacterStats.instance.skills;
            // Stoneskin II adds 2 to toughness and Catpaw III adds 3 to agility. The belt is
            // emptied, and it is saved empty when the run starts.
            Assert.Equal((3, 4, "♥♥", 0, ""), (skills.thoughness, skills.agility, Shown("HitPoints"), Inventory.personalEquipment.potionBelt.Count, PlayerPrefs.GetString("inventoryBelt")));
            Do("click PauseButton", "click PauseMenuButton", "wait 2");
            skills = CharacterStats.instance.skills;
            // Back in the menu, both skills return to 1, so the raise lasts only that run.
            Assert.Equal((1, 1), (skills.thoughness, skills.agility));
        }

        [Fact]
        public void AgilitySlowsTheDifficultyThatSetsTheSpeedUntilTheRunEnds()
        {
            PlayerPrefs.SetString("characterStats", "1,1,1,11,1");
            Start();
            Do("click StartRunButton", "wait 10");
            DifficultyScaler difficulty = DifficultyScaler.instance;
            // Agility 11 sets a scaling speed of 0.0024 per second.
            Assert.Equal(0.0024f, difficulty.scalingSpeed, 5);
            // 0.0024 × 10 s = 0.024.
            Assert.Equal(0.024f, difficulty.scale, 3);
            // Speed is 6 plus 10 times the scale: 6.24.
            Assert.Equal(6f + 10f * difficulty.scale, Runner.speed, 2);
            Assert.Equal(2, PrefabPlacer.instance.emptyHallwaysInterval);
            Do("click PauseButton", "click PauseMenuButton", "wait 2");
            // Leaving the run zeroes the scale and stops the scaler.
            Assert.Equal((0f, false), (difficulty.scale, difficulty.work));
        }
    }
}

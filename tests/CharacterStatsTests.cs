/*
 * Tests CharacterStats and Skills rules against the shared World fixture. Each test adds a
 * CharacterStats, sets skills through the Stats helper, and checks a derived value, such as
 * prices, chances, tonic times or level progress. Random rules are checked by sampling many draws
 * and asserting bounds. Persistence is checked by adding a second CharacterStats after saving and
 * comparing what it loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CharacterStatsTests : World
    {
        /// <summary>
        /// Every skill defaults to one, so each test only names the skill it varies.
        /// </summary>
        static CharacterStats Stats(int greed = 1, int alchemic = 1, int agility = 1, int will = 1)
        {
            var stats = Add<CharacterStats>();
            stats.skills.greed = greed;
            stats.skills.alchemic = alchemic;
            stats.skills.agility = agility;
            stats.skills.will = will;
            return stats;
        }

        [Fact]
        public void NewCharacterStartsAtLevelOneWithThreePoints()
        {
            var stats = Add<CharacterStats>();
            // A new character is at level 1, needs 300 experience for the next level, has three
            // points to spend, and starts with one hit point.
            Assert.Equal((1, "0/300", 3, 1), (stats.level, stats.GetProgressString(), stats.statPointsToSpend, stats.GetStartingHitPoints()));
            Assert.True(stats.skills.isInitValue());
        }

        [Theory]
        [InlineData(6, 3, 5)]   // 2^3 less greed / 2
        [InlineData(10, 1, 1)]  // never below one coin
        public void RevivePriceDoublesPerReviveLessGreed(int greed, int revives, int price)
        {
            Assert.Equal(price, Stats(greed).GetRessPrice(revives));
        }

        [Theory]
        [InlineData(12, 100)]
        [InlineData(30, 200)]
        public void ReviveDiscountIsFiftyPerFiveGreedUpToTwoHundred(int greed, int discount)
        {
            // Greed 12 holds two whole fives, giving 100. Greed 30 would give 300, but it is held
            // at 200.
            Assert.Equal(discount, Stats(greed).GetReviveDiscount());
        }

        [Theory]
        [InlineData(1, 2)]
        [InlineData(10, 10)]
        [InlineData(40, 25)]
        public void PurseGivesGreedToTwiceGreedCoins(int greed, int min)
        {
            var stats = Stats(greed);
            // Four hundred draws are relied on to hit both ends of the range. For greed 10, the
            // coins run from 10 to 19.
            var coins = Enumerable.Range(0, 400).Select(_ => stats.GetRandomNumberOfCoins()).ToList();
            Assert.Equal(min, coins.Min());
            Assert.Equal(2 * min - 1, coins.Max());
        }

        [Theory]
        [InlineData(5, 0.45f)]
        [InlineData(11, 0.8875f)]
        [InlineData(12, 0.915625f)]
        public void DoubleIngredientChanceGrowsSlowerPastTenAlchemy(int alchemic, float chance)
        {
            // The last argument compares to four decimal places, so float rounding does not fail
            // the check.
            Assert.Equal(chance, Stats(alchemic: alchemic).GetMasterChanceForIngredient(), 4);
        }

        [Fact]
        public void CollectibleChancesAreSharesOfWhatTheAlchemyReachesAndTheBaseListStaysAsGiven()
        {
            var given = new List<CollectiblePrefabWithChance>
            {
                new CollectiblePrefabWithChance { chance = 0.5f },
                new CollectiblePrefabWithChance { requiredAlchemyLevel = 5, chance = 0.5f },
            };
            var stats = Stats(alchemic: 1);
            // At alchemy 1 only the first entry is reachable, so its 0.5 becomes the whole share,
            // 1.
            stats.GetPossibleCollectiblesList(out var possible, given);
            Assert.Equal(1f, Assert.Single(possible).chance);
            stats.skills.alchemic = 5;
            stats.GetPossibleCollectiblesList(out possible, given);
            // The first entry still counts 0.5 here. It would not if the first call had scaled the
            // given object itself to 1.
            Assert.Equal(new[] { 0.5f, 0.5f }, possible.Select(c => c.chance));
        }

        [Fact]
        public void AvoidingATrapUsesAgilityOrWillByItsTag()
        {
            var stats = Stats(agility: 0, will: 40);
            // Each count is over 1000 tries, with a new GameObject carrying only the tag.
            int Avoided(string tag) => Enumerable.Range(0, 1000).Count(_ => stats.TryAvoiding(new GameObject { tag = tag }));
            Assert.Equal(0, Avoided("PhysicalTrap"));
            // Will 40 is expected to avoid roughly nine in ten non-physical traps. The wide range
            // leaves room for chance.
            Assert.InRange(Avoided("NonphysicalTrap"), 850, 950);
            stats.skills.agility = 40;
            // An untagged object is never avoided, even once agility is raised to 40.
            Assert.Equal(0, Avoided("Untagged"));
        }

        [Theory]
        [InlineData(4, 8f, 12f)]
        [InlineData(20, 5f, 20f)]
        public void WillShortensTonicCooldownAtMostByHalfAndLengthensTonics(int will, float cooldown, float time)
        {
            var stats = Stats(will: will);
            // From a base of 10 seconds, will 4 gives an 8-second cooldown and a 12-second tonic.
            // Will 20 stops the cooldown at half, 5, while the tonic grows to 20.
            Assert.Equal(cooldown, stats.GetTonicCooldown(10f), 4);
            Assert.Equal(time, stats.GetTonicTime(10f), 4);
        }

        [Fact]
        public void ExperienceRaisesTheLevelWithANotification()
        {
            var ui = Ui();
            var stats = Add<CharacterStats>();
            int levelUps = 0;
            stats.onLevelUp += () => levelUps++;

            // Experience of 299 stays one short of 300, so no level-up and no notification.
            stats.AddExperience(299);
            Assert.Equal((1, "299/300", 0), (stats.level, stats.GetProgressString(), levelUps));
            Assert.False(ui.notification.activeInHierarchy);

            stats.AddExperience(11);
            // 310 passes 300, leaving 10 toward the next step of 600. Points go from three to
            // four, and the event fires once.
            Assert.Equal((2, "10/600", 4, 1), (stats.level, stats.GetProgressString(), stats.statPointsToSpend, levelUps));
            Assert.True(ui.notification.activeInHierarchy);
            Assert.Equal("LEVEL UP!", Shown(ui.notificationText));
            // The level-up also creates a sound object found by this name. The empty log shows
            // nothing warned.
            Assert.NotNull(GameObject.Find("Sound: LevelUp"));
            Assert.Empty(log);
        }

        [Fact]
        public void SpendingAPointRaisesTheSkillOnlyWhilePointsAreLeft()
        {
            var stats = Add<CharacterStats>();
            var greed = Add<SkillItem>();
            greed.stat = Skills.Type.Greed;
            // Greed starts at one, so three points take it to four. The fourth call finds no
            // points left and changes nothing.
            for (int i = 0; i < 4; i++)
                greed.AddStatValue(1);
            Assert.Equal((4, 0), (stats.skills.greed, stats.statPointsToSpend));
        }

        [Fact]
        public void StatsAreSavedAndLoadedFromPlayerPrefs()
        {
            var stats = Stats(greed: 3, alchemic: 4, agility: 5, will: 6);
            stats.skills.thoughness = 2;
            // 120 experience stays under 300, so the loaded character keeps level 1 with 120 of
            // 300.
            stats.AddExperience(120);
            stats.statPointsToSpend = 7;
            stats.SaveStats();

            var loaded = Add<CharacterStats>();
            var s = loaded.skills;
            Assert.Equal((2, 4, 3, 5, 6), (s.thoughness, s.alchemic, s.greed, s.agility, s.will));
            Assert.Equal((1, "120/300", 7), (loaded.level, loaded.GetProgressString(), loaded.statPointsToSpend));
        }

        [Fact]
        public void OneBigGainRaisesEveryLevelItReaches()
        {
            Ui();
            var stats = Add<CharacterStats>();
            // Of 950 experience, 300 reach level 2 and 600 more reach level 3. The remaining 50
            // count toward 1000, and the two level-ups add two points to the three.
            stats.AddExperience(950);
            Assert.Equal((3, "50/1000", 5), (stats.level, stats.GetProgressString(), stats.statPointsToSpend));
        }

        [Fact]
        public void ResettingTheAssignmentPutsSkillsBackWithAPointPerLevelAndSavesThem()
        {
            // The level is taken from the characterLevel pref, not from the stats' own experience.
            PlayerPrefs.SetString("characterLevel", "3");
            var stats = Stats(greed: 3, will: 2);
            stats.ResetSkillsAssigniation();
            Assert.True(stats.skills.isInitValue());
            Assert.Equal(5, stats.statPointsToSpend); // three, and one for each level past the first
            // A fresh CharacterStats is expected to load the reset skills and points, so the reset
            // must have saved them.
            var loaded = Add<CharacterStats>();
            Assert.True(loaded.skills.isInitValue());
            Assert.Equal(5, loaded.statPointsToSpend);
        }

        [Fact]
        public void TopSkillsAreTheTwoHighestAndTiesGoToTheFirst()
        {
            var skills = new Skills { thoughness = 2, alchemic = 4, greed = 3, agility = 1, will = 5 };
            Assert.Equal((Skills.Type.Will, Skills.Type.Alchemic), (skills.GetTopSkill(), skills.GetSecondTopSkill()));
            Assert.Equal((5, 4), (skills.GetTopSkillValue(), skills.GetSecondTopSkillValue()));
            Assert.False(skills.isInitValue());

            skills = new Skills { thoughness = 3, alchemic = 3, greed = 1, agility = 1, will = 1 };
            // With thoughness and alchemic tied at 3, the earlier skill in declaration order comes
            // first.
            Assert.Equal((Skills.Type.Thoughness, Skills.Type.Alchemic), (skills.GetTopSkill(), skills.GetSecondTopSkill()));
        }

        [Theory]
        [InlineData(7, "3")]
        [InlineData(20, "5")]
        public void RankIsOnePerThreeSkillPointsUpToFive(int alchemic, string rank)
        {
            var stats = Stats(alchemic: alchemic);
            // Alchemic 7 gives rank 3, and 20 is held at 5. The other skills stay at one, giving
            // the second rank 1.
            Assert.Equal(rank, stats.GetTopSkillRankKey());
            Assert.Equal("1", stats.GetSecondTopSkillRankKey());
        }
    }
}

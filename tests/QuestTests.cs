/*
 * Unit checks of quests on their own, without the menu or run scenes: reward payment, progress
 * text, total-quest preparation, level families, and the controller's choosing, saving and loading
 * of three current quests. The constructor adds the components the quests read, disabled, and
 * keeps the run statistics tracker so a test can set run values directly. Controller() builds a
 * QuestController and steps the host once, and Keys() reads the three current quest keys for
 * comparison.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class QuestTests : World
    {
        /// <summary>
        /// The disabled run tracker. Its coinsCollected is set by hand to stand in for a run.
        /// </summary>
        readonly StatisticsTracker run;

        public QuestTests()
        {
            // Present for the quests, without the run scene their Start would look for.
            Add<GameManager>().enabled = false;
            // Disabled so their own per-frame and start code does not run, while
            // CharacterStats.instance is still there to receive experience.
            Add<CharacterStats>().enabled = false;
            run = Add<StatisticsTracker>();
            run.enabled = false;
        }

        static QuestController Controller()
        {
            // Adding the controller and stepping the host once lets it pick or load its quests
            // before it is read.
            var quests = Add<QuestController>();
            Host.Step();
            return quests;
        }

        static string[] Keys(QuestController quests)
        {
            // Reads the quest keys of slots 0 to 2.
            return Enumerable.Range(0, 3).Select(i => quests.GetCurrentQuest(i).questKey).ToArray();
        }

        [Theory]
        [InlineData(QuestReward.Type.Coins, "inventoryCoins")]
        [InlineData(QuestReward.Type.Exp, "characterExp")]
        public void ADoneQuestPaysItsRewardOnce(QuestReward.Type type, string savedKey)
        {
            var inventory = Add<CharacterInventory>();
            int coins = 0;
            // The quest needs 50, completes when the captured coins variable reaches it, and pays
            // 120 of the given type.
            var quest = new Quest("gold", Quest.Type.Run, 50, x => coins >= x, new QuestReward(type, 120), () => coins);
            Assert.False(quest.Check());
            coins = 50;
            Assert.True(quest.Check());
            // A second Check on a completed quest still returns true. The amount paid staying at
            // 120 shows the reward was not paid again.
            Assert.True(quest.Check());
            Assert.True(quest.isCompleted);
            int paid = type == QuestReward.Type.Coins ? inventory.numOfCoins : CharacterStats.instance.exp;
            Assert.Equal(120, paid);
            // The reward is saved under its PlayerPrefs key as well as applied.
            Assert.True(PlayerPrefs.HasKey(savedKey));
        }

        [Theory]
        [InlineData(20f, "20/50", 0.4f)]
        [InlineData(70f, "50/50", 1f)]
        public void ProgressIsShownUpToTheDoneValue(float progress, string shown, float normalized)
        {
            var quest = new Quest("gold", Quest.Type.Run, 50, x => false, null, () => progress);
            // Progress is clamped to the done value: 20 of 50 shows "20/50" and 0.4, while 70 of
            // 50 shows "50/50" and 1.
            Assert.Equal(shown, quest.GetProgressString());
            Assert.Equal(normalized, quest.GetNormalized(), 4);
        }

        [Fact]
        public void PreparingATotalQuestRestartsItsTotalAndActivatingStartsIt()
        {
            PlayerPrefs.SetFloat("Stats.Distance", 700f);
            // Generating the quests loads the stored total, which is why the tracker shows 700
            // before Prepare.
            Quest quest = QuestList.GenerateQuests().Single(f => f.GetQuest().questKey == "distanceTotal").GetQuest();
            Assert.Equal(700f, TotalStatisticsTracker.instance.distance);
            quest.isCompleted = true;
            quest.Prepare();
            Assert.Equal((true, false, false), (quest.isNew, quest.isActive, quest.isCompleted));
            // Prepare clears the completed flag and zeroes both the in-memory total and the saved
            // one, so the quest counts from now on.
            Assert.Equal((0f, 0f), (TotalStatisticsTracker.instance.distance, PlayerPrefs.GetFloat("Stats.Distance")));
            quest.Activate();
            Assert.Equal((false, true), (quest.isNew, quest.isActive));
        }

        [Fact]
        public void AFamilyMovesUpToItsLastLevelAndStaysThere()
        {
            var family = QuestList.GenerateQuests()[0];
            // One upgrade moves family 0 to its second level: a target of 100 with a reward of
            // 500.
            family.UpgradeQuestLevel();
            Assert.Equal((100, 500), (family.GetQuest().doneValue, family.GetQuest().reward.value));
            for (int i = 0; i < 5; i++)
                family.UpgradeQuestLevel();
            // Six upgrades in all stop at index 4, and the target there is 500.
            Assert.Equal((4, 500), (family.activeQuest, family.GetQuest().doneValue));
        }

        [Fact]
        public void AFirstStartPicksThreeDifferentQuestsAndKeepsThem()
        {
            string[] first = Keys(Controller());
            Assert.Equal(3, first.Distinct().Count());
            // The choice is saved as three comma-terminated numbers.
            Assert.Matches(@"^(\d+,){3}$", PlayerPrefs.GetString("CurrentQuests"));
            // A second controller loads the saved choice instead of picking again.
            Assert.Equal(first, Keys(Controller()));
        }

        [Fact]
        public void SavedQuestsAndLevelsAreLoaded()
        {
            PlayerPrefs.SetString("QuestLevels", "2,0,4,");
            PlayerPrefs.SetString("CurrentQuests", "0,2,5,");
            var quests = Controller();
            Assert.Equal(new[] { "gold", "distance", "distanceNoRevive" }, Keys(quests));
            // Saved levels apply per family index: family 0 at level 2 needs 200, family 2 at
            // level 4 needs 10000, and family 5 has no saved level and uses its first target of
            // 250.
            Assert.Equal(new[] { 200, 10000, 250 }, Enumerable.Range(0, 3).Select(i => quests.GetCurrentQuest(i).doneValue));
        }

        [Fact]
        public void ResetQuestLevelsAreSavedForTheNextStart()
        {
            PlayerPrefs.SetString("QuestLevels", "2,0,4,");
            Controller().ResetQuests();
            PlayerPrefs.SetString("CurrentQuests", "0,2,5,");
            var quests = Controller();
            // After ResetQuests, the same three families load at their first level: 50, 500 and
            // 250.
            Assert.Equal(new[] { 50, 500, 250 }, Enumerable.Range(0, 3).Select(i => quests.GetCurrentQuest(i).doneValue));
        }

        [Fact]
        public void AnActiveQuestDoneInARunPaysShowsThePopupAndMovesUp()
        {
            var ui = Ui();
            PlayerPrefs.SetString("CurrentQuests", "0,1,2,");
            var quests = Controller();
            run.coinsCollected = 60;
            Host.Step();
            // Inactive quests are not checked, so 60 coins does not complete the gold quest yet.
            Assert.False(ui.questPopup.activeInHierarchy);

            quests.ActivateCurrentQuests();
            Host.Step();
            Assert.True(ui.questPopup.activeInHierarchy);
            Assert.Equal(("QUEST COMPLETED!", "COLLECT 50 COINS IN ONE RUN."), (Shown(ui.questPopupTitle), Shown(ui.questPopupDescription)));
            Assert.NotNull(GameObject.Find("Sound: QuestComplete"));
            Assert.Equal(100, CharacterStats.instance.exp);
            // Completion pays 100 experience and moves family 0's saved level from 0 to 1.
            Assert.StartsWith("1,0,0,", PlayerPrefs.GetString("QuestLevels"));

            string[] now = Keys(quests);
            // The done quest leaves slot 0, the other two move up, and slot 2 gets a different
            // quest, which is marked new.
            Assert.Equal(new[] { "alchemy", "distance" }, now.Take(2));
            Assert.DoesNotContain(now[2], now.Take(2));
            Assert.True(quests.GetCurrentQuest(2).isNew);
            // No warnings or errors were logged along the way.
            Assert.Empty(log);
        }

        [Fact]
        public void NewQuestsAreOtherThanTheCurrentOnes()
        {
            var quests = Controller();
            string[] before = Keys(quests);
            string saved = PlayerPrefs.GetString("CurrentQuests");
            quests.GetNewQuests();
            Assert.Empty(Keys(quests).Intersect(before));
            // The saved choice changes along with the current quests.
            Assert.NotEqual(saved, PlayerPrefs.GetString("CurrentQuests"));
        }
    }
}

/*
 * Tests the static Highscores store and HighscoresManager against the shared World fixture. A game
 * must first get a manifest with a tracked count. Scores are then added, loaded best first,
 * cleared or removed, and the tests check the return values, the log and the PlayerPrefs keys.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HighscoresTests : World
    {
        [Fact]
        public void AGameWithoutManifestKeepsNoScores()
        {
            // With no manifest the add is refused, loading gives an empty list, and a warning
            // naming the game is logged.
            Assert.False(Highscores.AddScoreIfPossible("run", 10));
            Assert.Empty(Highscores.Load("run"));
            Assert.Contains("Warning: No such game was set up! (run)", log);
        }

        [Fact]
        public void ScoresAreKeptBestFirstUpToTheTrackedCount()
        {
            Highscores.AddGameManifest("run", 3);
            foreach (int score in new[] { 30, 10, 20, 5, 25 })
                Assert.True(Highscores.AddScoreIfPossible("run", score));
            Assert.Equal(new[] { 30, 25, 20 }, Highscores.Load("run"));
        }

        [Fact]
        public void ClearKeepsTheManifestAndRemoveDropsIt()
        {
            Highscores.AddGameManifest("run", 2);
            Highscores.AddScoreIfPossible("run", 40);
            // Clear empties the scores but keeps the manifest, so later adds still succeed.
            Highscores.Clear("run");
            Assert.Empty(Highscores.Load("run"));
            Assert.True(Highscores.AddScoreIfPossible("run", 7));
            Assert.Equal(new[] { 7 }, Highscores.Load("run"));

            Highscores.RemoveGameManifest("run");
            // Removing the manifest also deletes the stored score keys, and further adds are
            // refused.
            Assert.False(PlayerPrefs.HasKey("run_score_0"));
            Assert.False(Highscores.AddScoreIfPossible("run", 9));
        }

        [Fact]
        public void TheStoredBestIsReadBackAtStart()
        {
            // The manager reads the best score of the UserBest game. With none stored it is 0, and
            // after 120 and 80 it is 120.
            Assert.Equal(0, Add<HighscoresManager>().highscore);
            Highscores.AddScoreIfPossible("UserBest", 120);
            Highscores.AddScoreIfPossible("UserBest", 80);
            Assert.Equal(120, Add<HighscoresManager>().highscore);
        }
    }
}

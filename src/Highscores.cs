/*
 * Keeps a per-game top-N score table in PlayerPrefs. The key "<tag>_manifest" holds N, and scores
 * are stored under "<tag>_score_<i>" from index 0 in descending order. Every method except
 * AddGameManifest logs a warning and does nothing when the manifest is missing. Each write ends
 * with PlayerPrefs.Save.
 */
using UnityEngine;
using System.Collections.Generic;

public class Highscores
{
    /// <summary>
    /// Overwrites N for the tag without touching any stored score keys.
    /// </summary>
    public static void AddGameManifest(string gameTag, int maxTrackedScores)
    {
        PlayerPrefs.SetInt(GetGameManifestKey(gameTag), maxTrackedScores);
        PlayerPrefs.Save();
    }

    public static void RemoveGameManifest(string gameTag)
    {
        if (!CheckIfGameIsSetUp(gameTag))
            return;


        // Deletes consecutive score indices until the first missing one, so keys stored after a
        // gap are left in place.
        int scoreIdx = 0;
        while (true)
        {
            var scoreKey = GetGameScoreKey(gameTag, scoreIdx);
            if (!PlayerPrefs.HasKey(scoreKey))
                break;

            PlayerPrefs.DeleteKey(scoreKey);
            scoreIdx++;
        }

        PlayerPrefs.DeleteKey(GetGameManifestKey(gameTag));

        PlayerPrefs.Save();
    }

    public static void Clear(string gameTag)
    {
        if (!CheckIfGameIsSetUp(gameTag))
            return;

        // Clear keeps the table size N and removes all stored scores.
        var maxTrackedScores = PlayerPrefs.GetInt(GetGameManifestKey(gameTag));
        RemoveGameManifest(gameTag);
        AddGameManifest(gameTag, maxTrackedScores);
    }

    public static List<int> Load(string gameTag)
    {
        var score = new List<int>();
        if (!CheckIfGameIsSetUp(gameTag))
            return score;

        var maxTrackedScores = PlayerPrefs.GetInt(GetGameManifestKey(gameTag), 0);
        // Reads at most N scores, stops at the first missing index, and returns them highest
        // first.
        for (int i = 0; i < maxTrackedScores; ++i)
        {
            var key = GetGameScoreKey(gameTag, i);
            if (!PlayerPrefs.HasKey(key))
                break;

            score.Add(PlayerPrefs.GetInt(key));
        }

        score.Sort();
        score.Reverse();

        return score;
    }

    public static bool AddScoreIfPossible(string gameTag, int score)
    {
        if (!CheckIfGameIsSetUp(gameTag))
            return false;

        var storedScores = Load(gameTag);
        var maxTrackedScores = PlayerPrefs.GetInt(GetGameManifestKey(gameTag), 0);

        if (storedScores.Count > 0)
        {
            // A score is admitted if it beats the lowest stored score or the table is not full.
            // Example: with N of 3 and scores 90, 70, 50, a score of 60 gives 90, 70, 60, 50, and
            // only the first three are written back.
            if (score > storedScores[storedScores.Count - 1] || storedScores.Count < maxTrackedScores)
            {
                storedScores.Add(score);
                storedScores.Sort();
                storedScores.Reverse();
            }
        }
        else
        {
            storedScores.Add(score);
        }

        // Even when the score is not admitted, the existing scores are rewritten unchanged. With N
        // of 0, nothing is written.
        for (int i = 0; i < maxTrackedScores && i < storedScores.Count; ++i)
            PlayerPrefs.SetInt(GetGameScoreKey(gameTag, i), storedScores[i]);

        PlayerPrefs.Save();

        return true;
    }

    private static bool CheckIfGameIsSetUp(string gameTag)
    {
        if (!PlayerPrefs.HasKey(GetGameManifestKey(gameTag)))
        {
            Debug.LogWarning("No such game was set up! (" + gameTag + ")");
            return false;
        }

        return true;
    }

    private static string GetGameManifestKey(string gameTag)
    {
        return gameTag + "_manifest";
    }

    private static string GetGameScoreKey(string gameTag, int scoreIdx)
    {
        return gameTag + "_score_" + scoreIdx;
    }
}

/*
 * Tracks the player's single best score through Highscores, using one tag and a table size of 1.
 * Awake ensures the manifest exists and loads the stored best into highscore. Update polls the
 * current run score and acts once per run, the first time that score exceeds the best. GameManager
 * events reset the flag when a game starts and save the score when a run ends.
 */
using UnityEngine;
using System;

public class HighscoresManager : MonoBehaviour
{
    #region singleton
    private static HighscoresManager _instance;
    
    public static HighscoresManager instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }
            
            _instance = FindObjectOfType<HighscoresManager>();
            
            if (_instance != null)
            {
                return _instance;
            }
            
            var singletonGO = new GameObject("HighscoresManager");
            _instance = singletonGO.AddComponent<HighscoresManager>();
            _instance.Init();
            
            return _instance;
        }
    }
    #endregion

    public Action onHighscore;

    public int highscore;
    
    public bool isHighscoreBeaten;

    private readonly string highscoresTag = "UserBest";
    
    void Awake ()
    {
        // Runs on every launch and resets the table size to 1; any stored score stays.
        Highscores.AddGameManifest(highscoresTag, 1);
        GetHighscore();
    }
    
    void Start()
    {
        GameManager.instance.OnGameStarted += ResetRunHighscore;
        GameManager.instance.OnRunEnded += SaveScore;
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (!isHighscoreBeaten && StatisticsTracker.instance.score > highscore)
        {
            isHighscoreBeaten = true;

            // When the stored best is 0 (no earlier score), beating it marks the flag but shows no
            // notification, plays no sound and fires no event.
            if (highscore > 0)
            {
                InterfaceManager.instance.ShowNotfication("highscore.header", 2f);
    
                SoundManager.instance.Play("LevelUp", 0.25f);

                if (onHighscore != null)
                {
                    onHighscore();
                }
            }
        }
    }

    public void SaveScore()
    {
        if (isHighscoreBeaten)
        {
            // Updates the in-memory best so the next run compares against it without reloading
            // PlayerPrefs.
            highscore = StatisticsTracker.instance.score;
        }

        // If the manifest has gone since Awake, it is recreated and the save is retried once.
        if (!Highscores.AddScoreIfPossible(highscoresTag, StatisticsTracker.instance.score))
        {
            Highscores.AddGameManifest(highscoresTag, 1);
            Highscores.AddScoreIfPossible(highscoresTag, StatisticsTracker.instance.score);
        }
    }

    void ResetRunHighscore()
    {
        isHighscoreBeaten = false;
    }

    void GetHighscore()
    {
        var topScores = Highscores.Load(highscoresTag);
        if (topScores.Count > 0)
        {
            highscore = topScores[0];
        }
        else
        {
            highscore = 0;
        }
    }

    void Init()
    {
    }
}

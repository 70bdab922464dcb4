/*
 * Keeps three current quests drawn from the families built by QuestList, held as indices into that
 * list and stored in PlayerPrefs together with each family's level. Update completes active quests
 * each frame, raises their family level and refills the slots with randomly drawn families. Each
 * new draw is prepared at once and queued to be prepared again when the game ends. The instance
 * accessor finds or creates one component.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QuestController : MonoBehaviour
{
    // quests
    List<QuestFamily> quests;
    /// <summary>
    /// Indices into quests, one per slot, topped up to three entries by FillCurrentQuestList.
    /// </summary>
    List<int> currentQuests;
    /// <summary>
    /// Families excluded from drawing; it is filled only during GetNewQuests, so the replaced
    /// quests are not drawn again.
    /// </summary>
    List<int> previousQuests;
    List<Quest> currentRunQuests;
    /// <summary>
    /// Families drawn since the last game end, whose quests PrepareNewQuests prepares again.
    /// </summary>
    List<int> questsToPrepare;

    public int newQuestsCost = 250;

    // save
    readonly string currentQuestsKey = "CurrentQuests";
    readonly string questLevelsKey = "QuestLevels";
    

    void Start()
    {
        quests = QuestList.GenerateQuests();
        currentQuests = new List<int>();
        previousQuests = new List<int>();
        currentRunQuests = new List<Quest>();
        questsToPrepare = new List<int>();

        // Levels load first, because filling the slots prepares each family's quest at its current
        // level.
        LoadQuestLevels();
        LoadCurrentQuests();

        GameManager.instance.OnGameEnded += PrepareNewQuests;
    }

    private void Update()
    {
        for (int i = 0; i < currentQuests.Count; i++)
        {
            Quest currentQuest = GetCurrentQuest(i);
            if (currentQuest.isActive && currentQuest.Check())
            {
                // The popup reads doneValue from the quest fetched before the upgrade, so it shows
                // the level just completed.
                InterfaceManager.instance.ShowQuestPopup("game.popup.quest.title", currentQuest.GetDescLocaleKey(), 3, () =>
                {
                    SoundManager.instance.Play("QuestComplete", 0.2f);
                }, currentQuest.doneValue);

                quests[currentQuests[i]].UpgradeQuestLevel();
                SaveQuestLevels();

                // Decrementing i keeps the next slot, shifted down by RemoveAt, from being
                // skipped. The family's own index is not excluded, so the refill may draw it again
                // at its next level.
                currentQuests.RemoveAt(i);
                i--;
            }
        }

        FillCurrentQuestList();
    }

    public Quest GetCurrentQuest(int i)
    {   
        return quests[currentQuests[i]].GetQuest();
    }

    public Quest GetCurrentQuestInRun(int i)
    {   
        return currentRunQuests[i];
    }

    public void GetNewQuests()
    {
        questsToPrepare.Clear();

        // The three shown families are excluded while the slots refill. The list is then emptied
        // so later draws consider every family.
        previousQuests.Clear();
        previousQuests.AddRange(currentQuests);

        currentQuests.Clear();
        FillCurrentQuestList();

        previousQuests.Clear();
    }

    public void ActivateCurrentQuests()
    {
        for (int i = 0; i < currentQuests.Count; i++)
        {
            GetCurrentQuest(i).Activate();
        }
    }

    public void SaveQuestsForRun()
    {
        // A new list leaves any earlier run list intact. It holds the Quest objects themselves, so
        // a later level upgrade does not change them.
        currentRunQuests = new List<Quest>();
        for (int i = 0; i < currentQuests.Count; i++)
        {
            currentRunQuests.Add(GetCurrentQuest(i));
        }
    }
    
    public void ResetQuests()
    {
        quests = QuestList.GenerateQuests();
        currentQuests = new List<int>();
        currentRunQuests = new List<Quest>();

        FillCurrentQuestList();
        SaveQuestLevels();
    }

    private void FillCurrentQuestList()
    {
        // Each draw adds one index, so this loop ends after at most three draws and saves after
        // each one.
        while (currentQuests.Count < 3)
        {
            GenerateQuest();
            SaveCurrentQuests();
        }
    }

    private void GenerateQuest()
    {
        if (currentQuests.Count < 3)
        {
            // find index
            int index = UnityEngine.Random.Range(0, quests.Count);
            int startIndex = index;
            while (true)
            {
                // Linear probe from a random start that wraps to 0: with 18 families, a taken
                // start of 17 moves to 18, which wraps to 0. If every index is taken, it stops
                // back at startIndex.
                if (!currentQuests.Contains(index) && !previousQuests.Contains(index))
                {
                    break;
                }

                index++;
                if (index == quests.Count)
                {
                    index = 0;
                }

                if (index == startIndex)
                {
                    break;
                }
            }

            quests[index].GetQuest().Prepare();
            questsToPrepare.Add(index);

            // save
            currentQuests.Add(index);
        }
        else
        {
            Debug.LogError("Generating quest for already full quest list");
        }
    }

    private void PrepareNewQuests()
    {
        foreach (int questIndex in questsToPrepare)
        {
            quests[questIndex].GetQuest().Prepare();
        }

        questsToPrepare.Clear();
    }

    // Save/Load
    private void SaveCurrentQuests()
    {
        // Each index is followed by a comma, so [4, 11, 2] is saved as "4,11,2,".
        string save = string.Empty;
        foreach (int index in currentQuests)
        {
            save += index.ToString() + ",";
        }

        PlayerPrefs.SetString(currentQuestsKey, save);
    }

    private void SaveQuestLevels()
    {
        string save = string.Empty;
        foreach (QuestFamily quest in quests)
        {
            save += quest.activeQuest.ToString() + ",";
        }

        PlayerPrefs.SetString(questLevelsKey, save);
    }

    private void LoadCurrentQuests()
    {
        if (PlayerPrefs.HasKey(currentQuestsKey))
        {
            string loadData = PlayerPrefs.GetString(currentQuestsKey);
            string[] values = loadData.Split(',');

            // Split leaves an empty string after the trailing comma, hence Length - 1: "4,11,2,"
            // gives four parts, and three are parsed.
            for (int i = 0; i < values.Length - 1; i++)
            {
                currentQuests.Add(int.Parse(values[i]));
            }
        }
        else
        {
            FillCurrentQuestList();
        }
    }

    private void LoadQuestLevels()
    {
        if (PlayerPrefs.HasKey(questLevelsKey))
        {
            string loadData = PlayerPrefs.GetString(questLevelsKey);
            string[] values = loadData.Split(',');

            for (int i = 0; i < quests.Count; i++)
            {
                // Families beyond the saved entries start at level 0, and extra saved entries are
                // ignored.
                if (i < values.Length - 1)
                {
                    quests[i].activeQuest = int.Parse(values[i]);
                }
                else
                {
                    quests[i].activeQuest = 0;
                }
            }
        }
    }

    // singelton
    private static QuestController _instance;

    public static QuestController instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            // It falls back to a component already in the scene, then to a new GameObject.
            _instance = FindObjectOfType<QuestController>();
            if (_instance != null)
            {
                return _instance;
            }

            var go = new GameObject("QuestController");
            _instance = go.AddComponent<QuestController>();
            return _instance;
        }
    }
}

/*
 * Runs the tutorial on the first play (showTutorial, kept in PlayerPrefs). When the game panel
 * opens with the tutorial due, the track's TutorialTriggers are woken, the controller is locked to
 * them and TutorialRunStart starts the run. The last trigger frees the lock: the tutorial is done.
 * A run left before that plays it again next time; ForcePlayTutorial replays it and its overlays.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(TutorialRunStart))]
public class TutorialController : MonoBehaviour
{
    public static TutorialController instance;

    public bool showTutorial;

    readonly string prefsKey = "showTutorial";
    List<TutorialTrigger> triggers;
    bool running;

    void Awake()
    {
        instance = this;
        showTutorial = PlayerPrefs.GetInt(prefsKey, 1) == 1;
    }

    void Start()
    {
        triggers = new List<TutorialTrigger>(FindObjectsOfType<TutorialTrigger>());
        SetTriggersActive(false);
        InterfaceManager.instance.gamePanel.OnShow += OnGamePanelShow;
        GameManager.instance.OnGameEnded += OnGameEnded;
    }

    void Update()
    {
        if (running && !CharacterController.instance.tutorialLock)
        {
            running = false;
            SetShowTutorial(false);
        }
    }

    public void ForcePlayTutorial()
    {
        SetShowTutorial(true);
        foreach (TutorialOverlay overlay in TutorialOverlay.list)
        {
            overlay.shown = false;
        }
    }

    void OnGamePanelShow()
    {
        if (showTutorial && !running)
        {
            running = true;
            SetTriggersActive(true);
            foreach (TutorialTrigger trigger in triggers)
            {
                trigger.enabled = true;
                trigger.Reset();
            }
            CharacterController.instance.tutorialLock = true;
            StartCoroutine(StartRunWhenShown());
        }
    }

    // OnShow comes before the panel is active: the run starts once the HUD is awake.
    System.Collections.IEnumerator StartRunWhenShown()
    {
        yield return null;
        GetComponent<TutorialRunStart>().StartRun();
    }

    void OnGameEnded()
    {
        if (running)
        {
            running = false;
            CharacterController.instance.tutorialLock = false;
            CharacterAnimations.instance.animator.speed = 1f;
            DifficultyScaler.instance.work = true;
            InterfaceManager.instance.CloseCurrentPanel();
        }
        SetTriggersActive(false);
    }

    void SetTriggersActive(bool state)
    {
        foreach (TutorialTrigger trigger in triggers)
        {
            trigger.gameObject.SetActive(state);
        }
    }

    void SetShowTutorial(bool state)
    {
        showTutorial = state;
        PlayerPrefs.SetInt(prefsKey, state ? 1 : 0);
    }
}

/*
 * Drives the run lifecycle and pausing. StartGame enables the camera, music, input and quests,
 * fires OnGameStarted, and then starts the run. BackToMenu and PlayAgain both end the run through
 * EndGame and then fade to the menu or inventory panel. Pausing remembers the time scale and sets
 * it to zero, and unpausing restores it. DelayedAction waits in unscaled time, so it completes
 * while the game is paused.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance;

    /// <summary>
    /// Lazy singleton: cached instance, else a scene search, else a new GameObject; no extra
    /// initialisation is run.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            _instance = FindObjectOfType<GameManager>();

            if (_instance != null)
            {
                return _instance;
            }

            var singletonGO = new GameObject("GameManager");

            _instance = singletonGO.AddComponent<GameManager>();
            
            return _instance;
        }
    }

    public Action OnGameStarted;
    public Action OnRunEnded;
    public Action OnGameEnded;

    private float currentTimeScale;

    private Coroutine unPauseCoroutine;

    public void Awake()
    {
        // Time.timeScale is global and survives scene reloads, so a reload made while paused would
        // otherwise start frozen.
        Time.timeScale = 1f;
        currentTimeScale = Time.timeScale;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Caps rendering at 30 fps and keeps the screen from dimming during play.
        Application.targetFrameRate = 30;
    }

    void Start()
    {
        // The gameplay camera stays off until StartGame turns it on.
        ThirdPersonCamera.instance.camera.enabled = false;
    }

    public void StartGame()
    {
        CharacterReviver.instance.MoveCharacterToStart();

        ThirdPersonCamera.instance.camera.enabled = true;

        ThirdPersonCamera.instance.isPaused = false;

        SoundManager.instance.PlayGameMusic();

        CharacterController.instance.isPaused = false;

        InputInterpreter.Instance.isBlocked = false;

        QuestController.instance.ActivateCurrentQuests();
        QuestController.instance.SaveQuestsForRun();

        // Subscribers run before CharacterController.StartRun, so per-run state they reset is
        // ready when the run begins.
        if (OnGameStarted != null)
        {
            OnGameStarted();
        }

        CharacterController.instance.StartRun();

        InterfaceManager.instance.ShowInitHP(CharacterHitPoints.Instance.hitPoints);
    }

    public void BackToMenu()
    {
        EndGame();

        // EndGame runs at once; disabling the camera, reviving the character and switching the
        // panel are deferred to the FadeInOut callback.
        InterfaceManager.instance.FadeInOut(() => 
                                            {
                                                ThirdPersonCamera.instance.camera.enabled = false;

                                                CharacterReviver.instance.Revive(false);

                                                CharacterAnimations.instance.Reset();

                                                InterfaceManager.instance.ShowMenuPanel();
                                            }, 0.5f);
    }

    /// <summary>
    /// Same sequence as BackToMenu, but it ends on the inventory panel instead of the menu.
    /// </summary>
    public void PlayAgain()
    {
        EndGame();

        InterfaceManager.instance.FadeInOut(() => 
                                            {
                                                ThirdPersonCamera.instance.camera.enabled = false;

                                                CharacterReviver.instance.Revive(false);

                                                CharacterAnimations.instance.Reset();

                                                InterfaceManager.instance.ShowInventoryPanel();
                                            }, 0.5f);
    }

    public void PauseGame()
    {
        // Cancels any pending delayed unpause so that it cannot undo this pause.
        StopUnPauseCorutine();

        InputInterpreter.Instance.isBlocked = true;

        // Guards against pausing twice: storing 0 would leave UnPauseGame restoring a frozen game.
        // For example, slow motion at 0.5 is restored as 0.5, while a second pause stores 1.
        if (Time.timeScale > 0.05f)
        {
            currentTimeScale = Time.timeScale;
        }
        else
        {
            currentTimeScale = 1f;
        }

        Time.timeScale = 0f;
    }

    public void UnPauseGame()
    {
        InputInterpreter.Instance.isBlocked = false;

        Time.timeScale = currentTimeScale;

    }

    public void DelayedUnPauseGame(float delay)
    {
        StopUnPauseCorutine();

        // The stored handle is the outer DelayedActionCorutine, so stopping it prevents the
        // unpause callback from running.
        unPauseCoroutine = DelayedAction(delay, ()=> 
                                        {
                                            UnPauseGame();
                                        });
    }

    public void RestartScene()
    {
		Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Runs onComplete after the given number of real seconds; AdsManager also uses it.
    /// </summary>
    public Coroutine DelayedAction(float seconds, Action onComplete)
    {
        return StartCoroutine(DelayedActionCorutine(seconds, onComplete));
    }

    void StopUnPauseCorutine()
    {
        if (unPauseCoroutine != null)
        {
            StopCoroutine(unPauseCoroutine);
        }
    }

    /// <summary>
    /// OnRunEnded fires while the run's time scale and input state are still in place, and
    /// OnGameEnded fires after they are reset and menu music has started.
    /// </summary>
    void EndGame()
    {
        if (OnRunEnded != null)
        {
            OnRunEnded();
        }

        Time.timeScale = 1f;

        Potion.tonicCooldown = 0f;

        InputInterpreter.Instance.isBlocked = true;

        CharacterController.instance.isPaused = true;

        SoundManager.instance.PlayMenuMusic();

        if (OnGameEnded != null)
        {
            OnGameEnded();
        }
    }

    IEnumerator DelayedActionCorutine(float seconds, Action onComplete)
    {
        yield return StartCoroutine(WaitForRealSeconds(seconds));

        if (onComplete != null)
        {
            onComplete();
        }

    }

    /// <summary>
    /// Time.unscaledTime keeps advancing at timeScale 0, unlike WaitForSeconds, which would never
    /// finish while paused.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.unscaledTime;
        while (Time.unscaledTime < start + time)
        {
            yield return null;
        }
    }
}

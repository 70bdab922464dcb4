/*
 * The game's UI front: switches the panels through the PanelManager (the menu shows without a
 * slide at start), shows the hit points as hearts (lost ones hollow), timed notifications and
 * quest popups, the tutorial text over the game panel, the modal and the screen fade.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(PanelManager))]
public class InterfaceManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last InterfaceManager to wake is the one PausePanel, RetryPanel and
    /// TutorialController reach through it.
    /// </summary>
    public static InterfaceManager instance;

    public MenuPanel menuPanel;
    public Panel gamePanel;
    public Panel inventoryPanel;
    public Panel pausePanel;
    public Panel retryPanel;
    public Panel tutorialPanel;
    public LocalizedText tutorialText;
    public Text hitPointsText;
    public GameObject notification;
    public LocalizedText notificationText;
    public float notificationTime = 2f;
    public GameObject questPopup;
    public LocalizedText questPopupTitle;
    public LocalizedText questPopupDescription;
    public ModalManager modalManager;
    public FadeManager fadeManager;

    PanelManager panelManager;
    /// <summary>
    /// Total hearts given to ShowInitHP; ShowRemainingHP fills up to this count with hollow hearts.
    /// </summary>
    int initHitPoints;
    Coroutine notificationCoroutine;
    Coroutine questPopupCoroutine;

    void Awake()
    {
        instance = this;
        panelManager = GetComponent<PanelManager>();
    }

    void Start()
    {
        // PanelManager is a required component on this object, and its Awake has hidden every
        // panel before this Start runs, so the menu is shown directly.
        menuPanel.ShowNoAnim();
        // Making the menu current means a later ShowPanel(menuPanel) returns at once; making it
        // home is where back and Escape lead.
        panelManager.currentPanel = panelManager.homePanel = menuPanel;
    }

    public void ShowGamePanel()
    {
        // ShowPanel hides the previous current panel first and does nothing if gamePanel is
        // already current.
        panelManager.ShowPanel(gamePanel);
    }

    public void ShowMenuPanel()
    {
        panelManager.ShowPanel(menuPanel);
    }

    public void ShowInventoryPanel()
    {
        panelManager.ShowPanel(inventoryPanel);
    }

    public void ShowPausePanel()
    {
        panelManager.ShowPanel(pausePanel);
    }

    public void ShowRetryPanel()
    {
        panelManager.ShowPanel(retryPanel);
    }

    public void CloseCurrentPanel()
    {
        // An open overlay (the tutorial text) closes first; otherwise the current panel closes
        // only when its backButton is set.
        panelManager.CloseCurrentPanel();
    }

    public void ShowInitHP(int hitPoints)
    {
        initHitPoints = hitPoints;
        ShowRemainingHP(hitPoints);
    }

    public void ShowRemainingHP(int hitPoints)
    {
        // Example: after ShowInitHP(3), ShowRemainingHP(1) gives one full and two hollow hearts. A
        // count above the initial one, or below zero, makes a negative string length, and new
        // string throws ArgumentOutOfRangeException.
        hitPointsText.text = new string('\u2665', hitPoints) + new string('\u2661', initHitPoints - hitPoints);
    }

    public void ShowNotfication(string key)
    {
        // Uses the inspector's notificationTime, 2 seconds unless changed.
        ShowNotfication(key, null, notificationTime);
    }

    public void ShowNotfication(string key, float seconds)
    {
        ShowNotfication(key, null, seconds);
    }

    public void ShowNotfication(string key, Action onShow, float seconds)
    {
        notificationCoroutine = ShowFor(notification, notificationCoroutine, seconds);
        notificationText.LocalizationKeyChange(key);
        if (onShow != null)
        {
            onShow();
        }
    }

    /// <summary>
    /// onShow is called without a null check, so callers must pass an action; value becomes the
    /// description's only parameter.
    /// </summary>
    public void ShowQuestPopup(string titleKey, string descKey, float seconds, Action onShow, int value)
    {
        questPopupCoroutine = ShowFor(questPopup, questPopupCoroutine, seconds);
        questPopupTitle.LocalizationKeyChange(titleKey);
        questPopupDescription.SetParams(new object[] { value });
        questPopupDescription.LocalizationKeyChange(descKey);
        onShow();
    }

    public void ShowModalWithDefaultCancel(string headlineKey, string textKey, string confirmKey, UnityAction confirmAction)
    {
        // The cancel button gets the key "common.cancel" and only hides the modal.
        modalManager.Show(headlineKey, textKey, confirmKey, confirmAction, "common.cancel", modalManager.Hide);
    }

    public void CloseModal()
    {
        modalManager.Hide();
    }

    public void ShowTutorialText(string key)
    {
        // ShowOverlay leaves the current panel shown; the tutorial panel becomes the overlay that
        // CloseCurrentPanel and Escape close before anything else.
        panelManager.ShowOverlay(tutorialPanel);
        tutorialText.LocalizationKeyChange(key);
    }

    public void FadeInOut(Action onFadeIn, float middleDelay)
    {
        fadeManager.FadeInOut(onFadeIn, middleDelay);
    }

    // Activated first, so a LocalizedText waking up does not wipe the key and parameters set after.
    Coroutine ShowFor(GameObject target, Coroutine previous, float seconds)
    {
        // Stopping the old timer keeps it from hiding a newer show early. Example: a 2 s
        // notification at t=0 and another at t=1.5 would vanish at 2.0; with the stop it stays
        // until 3.5.
        if (previous != null)
        {
            StopCoroutine(previous);
        }
        target.SetActive(true);
        return StartCoroutine(HideAfter(target, seconds));
    }

    IEnumerator HideAfter(GameObject target, float seconds)
    {
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the object stays shown.
        yield return new WaitForSeconds(seconds);
        target.SetActive(false);
    }
}

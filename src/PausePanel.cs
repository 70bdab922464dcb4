/*
 * The pause panel's resumes, beside its PauseButton (whose BackToMenu serves the menu button):
 * Resume goes on at once, DelayedResume after PauseButton's 2 s with the HUD countdown shown.
 */
using UnityEngine;

[RequireComponent(typeof(PauseButton))]
public class PausePanel : AnimatorPanel
{
    public Countdown resumeCountdown;

    public void Resume()
    {
        GetComponent<PauseButton>().Resume();
        InterfaceManager.instance.ShowGamePanel();
    }

    public void DelayedResume()
    {
        GetComponent<PauseButton>().DelayedResume();
        resumeCountdown.StartCountdown(2);
    }
}

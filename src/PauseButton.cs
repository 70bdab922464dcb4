/*
 * Button handlers that pause, resume and leave a run by calling InterfaceManager and GameManager.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    public void Pause()
    {
        InterfaceManager.instance.ShowPausePanel();
        GameManager.instance.PauseGame();
    }

    /// <summary>
    /// Refreshes the HP display and shows the game panel, then unpauses after two seconds. Resume
    /// unpauses at once.
    /// </summary>
    public void DelayedResume()
    {
        InterfaceManager.instance.ShowInitHP(CharacterHitPoints.Instance.hitPoints);
        InterfaceManager.instance.ShowGamePanel(); //Hide pause
        GameManager.instance.DelayedUnPauseGame(2f);
    }

    public void Resume()
    {
        GameManager.instance.UnPauseGame();
    }

    public void BackToMenu()
    {
        GameManager.instance.BackToMenu();
    }
}

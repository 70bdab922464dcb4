/*
 * Switches to the game panel and starts a run. While the tutorial is shown, it instead re-enables
 * the third-person camera and unpauses it. InterfaceManager and GameManager are each checked for
 * null before use.
 */
using UnityEngine;

public class StartRunButton : MonoBehaviour
{
    public void StartRun()
    {
        if (InterfaceManager.instance != null)
        { 
            InterfaceManager.instance.ShowGamePanel();
        }
        if (GameManager.instance != null)
        {
            if (!TutorialController.instance.showTutorial) //Only if not playing tutorial
            {
                GameManager.instance.StartGame();
            }
            else //For compatibility with tutorial controller
            {
                ThirdPersonCamera.instance.GetComponent<Camera>().enabled = true;
                ThirdPersonCamera.instance.isPaused = false;
            }
        }
    }

}

/*
 * Button handler that tells TutorialController to play the tutorial again.
 */
using UnityEngine;

public class TutorialResetter : MonoBehaviour
{
    public void ResetTutorial()
    {
        TutorialController.instance.ForcePlayTutorial();
    }
}

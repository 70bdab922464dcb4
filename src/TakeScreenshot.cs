/*
 * Pressing P saves a screenshot at four times screen resolution.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour
{
    void Update ()
    {
        if (Input.GetKeyDown (KeyCode.P))
        {
            Application.CaptureScreenshot("Screenshot.png", 4);
        }
    }
}

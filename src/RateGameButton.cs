/*
 * Opens the game's store page for rating on Android or Windows Phone 8. On any other platform the
 * call does nothing.
 */
using UnityEngine;

public class RateGameButton : MonoBehaviour
{
    public void OpenRate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("http://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID");
        }
        else if (Application.platform == RuntimePlatform.WP8Player)
        {
            Application.OpenURL("https://www.microsoft.com/store/apps/YOUR_STORE_APP_ID");
        }
    }
}

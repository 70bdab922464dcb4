/*
 * Opens the developer's store listing on Android or Windows Phone 8. Other platforms are ignored.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour
{
    public void OpenStore()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=PrilaTo");
        }
        else if (Application.platform == RuntimePlatform.WP8Player)
        {
            Application.OpenURL("https://www.microsoft.com/store/apps/YOUR_STORE_APP_ID");
        }
    }
}

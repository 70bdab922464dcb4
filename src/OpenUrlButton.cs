/*
 * Opens the URL set in the inspector through Application.OpenURL when its button calls OpenUrl.
 */
using UnityEngine;

public class OpenUrlButton : MonoBehaviour
{
    public string url;

    public void OpenUrl()
    {
        Application.OpenURL(url);
    }

}

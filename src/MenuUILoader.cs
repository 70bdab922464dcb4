/*
 * At Start, adds the scene named by menuSceneName to the currently loaded one.
 */
using UnityEngine;

public class MenuUILoader : MonoBehaviour
{
    public string menuSceneName = "Menu";

    void Start()
    {
        Application.LoadLevelAdditive(menuSceneName);
    }
}

/*
 * At Start, destroys the object holding the first MenuUILoader found in the scene, if there is
 * one.
 */
using UnityEngine;

public class MenuLoaderKiller : MonoBehaviour
{
	void Start ()
    {
        MenuUILoader menuLoader = FindObjectOfType<MenuUILoader>();

        if (menuLoader != null)
        {
            Destroy(menuLoader.gameObject);
        }
    }
}

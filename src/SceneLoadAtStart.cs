/*
 * At Start, asks SceneLoadManager to load the scene after the current one in the build list after
 * delay seconds, either asynchronously or directly depending on isAsync.
 */
using UnityEngine;

public class SceneLoadAtStart : MonoBehaviour
{
    public float delay;
    public bool isAsync;

	void Start()
    {
        if (isAsync)
        {
            SceneLoadManager.instance.LoadNextSceneAsync(delay);
        }
        else
        {
            SceneLoadManager.instance.LoadNextScene(delay);
        }
	}
}

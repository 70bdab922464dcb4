/*
 * Loads scenes by build index or by name, optionally after a delay and optionally asynchronously.
 * Each public method chooses between a delayed coroutine and an immediate one, and both end in
 * LoadLevel. The "next" variants add one to the current build index. The coroutines run on this
 * manager's object, so a delayed load only happens if that object still exists when the delay
 * ends.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadManager : MonoBehaviour
{
    private static SceneLoadManager _instance;

    public static SceneLoadManager instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            _instance = FindObjectOfType<SceneLoadManager>();

            if (_instance != null)
            {
                return _instance;
            }

            var singletonGO = new GameObject("SceneLoadManager");

            _instance = singletonGO.AddComponent<SceneLoadManager>();
            _instance.Init();

            return _instance;
        }
    }

    public void LoadNextScene(float delay = 0)
    {
        // Example: from build index 2, this loads index 3.
        int nextSceneId = Application.loadedLevel + 1;
        LoadScene(nextSceneId, delay);
    }

    public void LoadNextSceneAsync(float delay = 0)
    {
        int nextSceneId = Application.loadedLevel + 1;
        LoadSceneAsync(nextSceneId, delay);
    }

    public void LoadScene(int sceneId, float delay = 0)
    {
        // A delay of zero or less starts the load at once, because StartCoroutine runs LoadLevel
        // synchronously up to its first yield.
        if (delay > 0)
        {
            StartCoroutine(LoadSceneWithDelay(sceneId, delay, false));
        }
        else
        {
            StartCoroutine(LoadLevel(sceneId, false));
        }
    }

    public void LoadSceneAsync(int sceneId, float delay = 0)
    {
        if (delay > 0)
        {
            StartCoroutine(LoadSceneWithDelay(sceneId, delay, true));
        }
        else
        {
            StartCoroutine(LoadLevel(sceneId, true));
        }
    }

    public void LoadScene(string sceneName, float delay = 0)
    {
        if (delay > 0)
        {
            StartCoroutine(LoadSceneWithDelay(sceneName, delay, false));
        }
        else
        {
            StartCoroutine(LoadLevel(sceneName, false));
        }
    }

    public void LoadSceneAsync(string sceneName, float delay = 0)
    {
        if (delay > 0)
        {
            StartCoroutine(LoadSceneWithDelay(sceneName, delay, true));
        }
        else
        {
            StartCoroutine(LoadLevel(sceneName, true));
        }
    }

    IEnumerator LoadSceneWithDelay(int sceneId, float delay, bool isAsync)
    {
        // WaitForSeconds counts scaled time, so the delay does not elapse while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(delay);

        StartCoroutine(LoadLevel(sceneId, isAsync));
    }

    IEnumerator LoadSceneWithDelay(string sceneName, float delay, bool isAsync)
    {
        yield return new WaitForSeconds(delay);

        StartCoroutine(LoadLevel(sceneName, isAsync));
    }

    IEnumerator LoadLevel(int scene, bool isAsync)
    {
        if (isAsync)
        {
            var async = Application.LoadLevelAsync(scene);
            yield return async;
        }
        else
        {
            Application.LoadLevel(scene);
            yield return true;
        }
    }

    IEnumerator LoadLevel(string scene, bool isAsync)
    {
        if (isAsync)
        {
            var async = Application.LoadLevelAsync(scene);
            yield return async;
        }
        else
        {
            Application.LoadLevel(scene);
            yield return true;
        }
    }

    void Init()
    {
    }
}

/*
 * Loads levelName additively in the background but holds activation until loadDelayInSeconds of
 * scaled time has passed. Objects tagged "Loading" are collected at Start and destroyed once the
 * load completes.
 */
using UnityEngine;
using System.Collections;

public class LoadScreen : MonoBehaviour
{
	public string levelName;
	public float loadDelayInSeconds;
	public float timeSinceStartup;

	private AsyncOperation async;
	private GameObject[] loadingTempObjects;

	void Start()
	{
		loadingTempObjects = GameObject.FindGameObjectsWithTag("Loading");
		StartCoroutine("LoadLevel");
	}

	private IEnumerator LoadLevel()
	{
		async = Application.LoadLevelAdditiveAsync(levelName);
		// While activation is held, the operation does not finish, so the log and the cleanup
		// below wait until Update allows activation.
		async.allowSceneActivation = false;
		yield return async;
		Debug.Log("Loading complete");

		foreach (GameObject tempObj in loadingTempObjects)
			Destroy(tempObj);
	}

	void Update()
	{
		// The value is public and can be preset in the inspector, which shortens the wait by that
		// amount.
		timeSinceStartup += Time.deltaTime;
		if (timeSinceStartup > loadDelayInSeconds)
			async.allowSceneActivation = true;

	}
}

/*
 * Keeps a single object named "ScriptHolderPreserv" across scene loads. The first one to start
 * takes that name and is marked DontDestroyOnLoad, and later copies that find it destroy
 * themselves.
 */
using UnityEngine;

public class ScriptHolderPreserv : MonoBehaviour 
{
	void Start () 
	{
		GameObject otherInstanceOfScriptHolder = GameObject.Find("ScriptHolderPreserv");
		
		if (otherInstanceOfScriptHolder == null) 
		{
			gameObject.name = "ScriptHolderPreserv";
			DontDestroyOnLoad(gameObject);
		} 
		else
		{
			Destroy(gameObject);
		}
	}
}

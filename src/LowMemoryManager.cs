/*
 * Lowers graphics quality once at start: level 0 below 600 MB of reported memory, level 1 for
 * Windows Phone 8 below 1100 MB; a reported 0 changes nothing.
 */
using UnityEngine;

public class LowMemoryManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(SystemInfo.systemMemorySize > 0 && SystemInfo.systemMemorySize < 600){ //mb
		    //lowest quality on devices with less than 600mb ram
		    QualitySettings.SetQualityLevel(0,true);
		    Debug.Log("Low memory device detected!");
		}
		else if(Application.platform == RuntimePlatform.WP8Player && SystemInfo.systemMemorySize > 0 && SystemInfo.systemMemorySize < 1100){
		    QualitySettings.SetQualityLevel(1,true);
		    Debug.Log("1GB RAM device detected!");
	    }	
	}
}

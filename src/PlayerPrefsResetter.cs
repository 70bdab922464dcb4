/*
 * Deletes all saved PlayerPrefs when invoked from the component's context menu.
 */
using UnityEngine;

public class PlayerPrefsResetter : MonoBehaviour {

	[ContextMenu("ResetPlayerPrefs")]
	public void ResetPlayerPrefs(){
		PlayerPrefs.DeleteAll();
	}

}

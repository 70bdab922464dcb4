/*
 * Revives the character after death. Start records the character's spawn position and rotation and
 * subscribes to the controller's death event. On death it shows the retry panel and disables the
 * character's collider. Revive clears the starting setup and the map and puts the character and
 * calibration planes back at the recorded pose. Only if the character is dead does it then restart
 * the run at the current difficulty speed, re-enable the collider, optionally add a shield and
 * fire the controller's revive event.
 */
using UnityEngine;

public class CharacterReviver : MonoBehaviour {
 
    private static CharacterReviver _instance;
    GameObject popup;
    CharacterController cc;
    Vector3 startingPosition;
    Quaternion startingRotation;
	
	/// <summary>
	/// Finds an existing instance in the scene on first access, or creates a new GameObject holding
	/// one.
	/// </summary>
	public static CharacterReviver instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CharacterReviver>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("CharacterReviver");
                    _instance = go.AddComponent<CharacterReviver>();
                }
            }
            return _instance;
        }
	}
	
	void Start() {
		cc = CharacterController.instance;
		cc.OnDeath += OnDeath;
		// The spawn pose is captured at Start, and MoveCharacterToStart always returns to it.
		startingPosition = CharacterController.instance.transform.position;
		startingRotation = CharacterController.instance.transform.rotation;
	}
	
    void OnDeath() {
		InterfaceManager.instance.ShowRetryPanel();
        cc.collider.enabled = false;
	}
	
	public void Revive(bool isShield) {
		PrepareForRevive();
        // The world and position reset above always runs, but the run is restarted only when the
        // character is dead.
        if (CharacterController.instance.IsDead) {
            cc.startRun = true;
            cc.changingLines = false;
            cc.speed = DifficultyScaler.instance.currentSpeed;
            cc.collider.enabled = true;
            if (isShield) {
                CharacterEffects.instance.ActivateShield(10f, -1);
            }
            cc.FireOnRevive();
        }
	}
	
	public void PrepareForRevive() {
		// Stops a lane-change tween still running on the character before it is moved, so that
		// tween cannot shift it after the move.
		Go.killAllTweensWithTarget(cc.transform);
		StartingSetupCleanup.instance.ResetStartingSetup();
		PrefabPlacer.instance.ClearWholeMap();
		MoveCharacterToStart();
	}
	
	public void MoveCharacterToStart() {
		cc.transform.position = startingPosition;
		cc.transform.rotation = startingRotation;
        // Lane 1 matches the starting track that LineChanging sets in Awake.
        cc.characterLineChanging.currentTrackId = 1;
		CalibrationPlanes.instance.transform.position = startingPosition;
		CalibrationPlanes.instance.transform.rotation = startingRotation;
	}
	
	private void OnReviveEnded() {
        // Clears the dead state and resumes difficulty scaling.
        cc.IsDead = false;
		DifficultyScaler.instance.work = true;
	}
}

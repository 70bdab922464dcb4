/*
 * Smoothly follows a target from behind and above. Each LateUpdate, unless paused, it flattens the
 * target's position to the ground plane, places the goal point distanceUp above and distanceAway
 * behind along the target's forward, and aims at a point raised by lookAtAngle scaled by the
 * character's animated cameraHeight. Both position and aim are lerped at a rate that grows with
 * the game's normalized speed.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour {
	public static ThirdPersonCamera instance;
    public float distanceAway;
    public float distanceUp;
    public float smooth;
    public Transform follow;
	public float lookAtAngle;
	public float turnAngle = 2f;
	public bool isPaused;
	
	private Vector3 targetPosition;
    private Vector3 targetLookAt;
    private Vector3 followPosition;
    private Vector3 lookAt;
	private float characterTurnCameraTilt;
	
	private CharacterAnimations ca;
	private CharacterController cc;

	void Start () {
		instance = this;
		ca = follow.gameObject.GetComponent<CharacterAnimations>();
        cc = follow.gameObject.GetComponent<CharacterController>();
		characterTurnCameraTilt =	0;
		isPaused = false;
		this.camera.enabled = false;
	}
	
	void LateUpdate () {
		if(isPaused) {
			return;
		}
		if (follow != null) {
			followPosition = new Vector3(follow.position.x, 0, follow.position.z);
			characterTurnCameraTilt = Mathf.Lerp(characterTurnCameraTilt, cc.characterTurnCameraTilt, Time.deltaTime * smooth);
			targetPosition = followPosition + Vector3.up * distanceUp - follow.forward * distanceAway;
	        // With lookAtAngle 2 and cameraHeight 0.5 the aim point is 2 + 1 = 3 units up.
	        targetLookAt = followPosition + Vector3.up * (lookAtAngle + lookAtAngle * ca.cameraHeight);
	        // The lerp factor grows with game speed, so the camera catches up faster as the run
	        // speeds up.
	        transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * smooth * GetCharacterNormalizedSpeed());
	        lookAt = Vector3.Lerp(lookAt, targetLookAt, Time.deltaTime * smooth * GetCharacterNormalizedSpeed());
	        transform.LookAt(lookAt);
		}
	}
	
	private float GetCharacterNormalizedSpeed() {
		// currentSpeed 15 with minSpeed 10 gives 1.5, so smoothing is 1.5 times faster than at
		// minimum speed.
		return DifficultyScaler.instance.currentSpeed / DifficultyScaler.instance.minSpeed;
	}
}

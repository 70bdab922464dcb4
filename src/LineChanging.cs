/*
 * Tracks which calibration plane (lane) the character is on and tweens it sideways to a new lane.
 * ChangeCurrentTrack steps the lane index, clamps it to the plane list, and replaces any running
 * tween with a 0.5 second linear relative move. getDirectionToTrack keeps only the offset across
 * the heading. The character's death kills all tweens on its transform.
 */
using UnityEngine;

public class LineChanging: MonoBehaviour {
	
	public int currentTrackId;
	private GoTween trackTween;
	public GoTween TrackTween { get {return trackTween;} }
	
	void Awake() {
		currentTrackId = 1;
	}
	
	void Start() {
		CharacterController.instance.OnDeath += DestroyTween;
	}
	
	public void ChangeCurrentTrack(float direction, float speed) {
		Vector3 currentTrackPosition = CalibrationPlanes.instance.calibrationPlanesList[currentTrackId].transform.position;
        currentTrackId += (int)direction;
        // Clamping means a step past either edge stays on the edge lane, yet a tween is still
        // started toward it.
        currentTrackId = Mathf.Clamp(currentTrackId, 0, CalibrationPlanes.instance.calibrationPlanesList.Length-1);
		if(trackTween != null) {
			trackTween.destroy();
		}
		// The move is relative, across to the lane plus a forward offset of speed × 0.4.
		trackTween = Go.to(transform, 0.5f, new GoTweenConfig()
			.position(getDirectionToTrack(currentTrackId) + transform.forward * speed * 0.4f, true)
			.setEaseType(GoEaseType.Linear)
			);
	}
	
	public void DestroyTween() {
		Go.killAllTweensWithTarget(transform);
	}
	
	private Vector3 getDirectionToTrack(int trackId) {
		Vector3 difference = CalibrationPlanes.instance.calibrationPlanesList[trackId].transform.position - transform.position;
		Vector3 lateral = new Vector3(difference.x, 0,0);
		Vector3 longitudinal = new Vector3(0, 0, difference.z);
		
		float lateralDirection = 	Vector3.Dot(lateral, transform.forward);
		float longitudinalDirection = 	Vector3.Dot(longitudinal, transform.forward);
		// With forward (1,0,0) and difference (3,0,2), lateral gives -3 and longitudinal 0, so
		// (0,0,2) is returned: the part of the offset perpendicular to the facing direction.
		longitudinalDirection =		Mathf.Abs(longitudinalDirection) * -1;
		lateralDirection =			Mathf.Abs(lateralDirection) * -1;
		if(lateralDirection < longitudinalDirection) {
			return longitudinal;	
		} 
		else {
			return lateral;
		}
	}
	
	public void UpdateCurrentTrack() {
		int i=0;
		// The index starts at 0, so if no plane's offset is under this squared bound, lane 0 is
		// chosen.
		float sqrDistance=1000000;
		for (int j=0; j<CalibrationPlanes.instance.calibrationPlanesList.Length; j++) {
			if(getDirectionToTrack(j).sqrMagnitude < sqrDistance) {
				i = j;
				sqrDistance = getDirectionToTrack(j).sqrMagnitude;
			}
		}
		currentTrackId = i;
	}
}

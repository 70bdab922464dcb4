/*
 * Exposes character controller actions as parameterless methods. It also forces Time.timeScale to
 * the timeScale field every frame, overriding other setters.
 */
using UnityEngine;

public class CutsceneActionsHelper : MonoBehaviour {
    public float timeScale;

    public CharacterController cc;

    void Update() {
        Time.timeScale = timeScale;
    }

    public void StartRun() { cc.StartRun(); }

    public void Jump() { cc.Jump(); }

    public void Slide() { cc.Slide(); }

    public void TurnLeft() { cc.MoveLeft(); }

    public void TurnRight() { cc.MoveRight(); }
}

/*
 * Starts and stops the legacy animation on this object in step with the character's run-start and
 * death events, and it begins stopped.
 */
using UnityEngine;

public class AnimatedItemControler : MonoBehaviour
{
    public bool PauseAnimation = false;  
    // Use this for initialization
    void Start()
    {
        StopAnimation();
        CharacterController.instance.OnDeath += StopAnimation;
        CharacterController.instance.OnRunStart += StartAnimation;
    }

    void OnDestroy()
    {
        CharacterController.instance.OnDeath -= StopAnimation;
        CharacterController.instance.OnRunStart -= StartAnimation;
    }

    private void StartAnimation()
    {
        // With PauseAnimation set, the component is toggled instead, so playback resumes where it
        // froze rather than restarting.
        if (PauseAnimation)
            animation.enabled = true;
        else
            animation.Play();
    }

    private void StopAnimation()
    {
        if (PauseAnimation)
            animation.enabled = false;
        else
            animation.Stop();
    }
}

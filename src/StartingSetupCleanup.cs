/*
 * Sits on the root of the scene's starting hallway: hides it once the runner is cleanupDistance
 * away, and ResetStartingSetup shows it again when the runner goes back to the start.
 */
using UnityEngine;

public class StartingSetupCleanup : MonoBehaviour
{
    public static StartingSetupCleanup instance;

    public float cleanupDistance = 100f;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Vector3.Distance(CharacterController.instance.transform.position, transform.position) > cleanupDistance)
        {
            gameObject.SetActive(false);
        }
    }

    public void ResetStartingSetup()
    {
        gameObject.SetActive(true);
    }
}

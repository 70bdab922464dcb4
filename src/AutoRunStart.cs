/*
 * Starts a run once, on the first Update after Start, through the StartRunButton on the same
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(StartRunButton))]
public class AutoRunStart : MonoBehaviour
{
    bool isStarted;
    StartRunButton startBehaviour;
 
    void Start()
    {
        isStarted = false;
        startBehaviour = GetComponent<StartRunButton>();
    }
 
    void Update()
    {
        if (!isStarted)
        {
            isStarted = true;
            startBehaviour.StartRun();
        }
    }
}

/*
 * Exposes the last started instance statically; it is null until Start runs.
 */
using UnityEngine;


public class CalibrationPlanes : MonoBehaviour
{
    public static CalibrationPlanes instance;

    public GameObject[] calibrationPlanesList;

    // Use this for initialization
	void Start()
	{
	    instance = this;
	}
}

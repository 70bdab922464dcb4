/*
 * Keeps this GameObject alive across scene loads once its Start runs.
 */
using UnityEngine;

public class KeepAlive : MonoBehaviour {

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}

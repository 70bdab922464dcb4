/*
 * Moves this object to the character's position every frame.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
    void Update() {
        transform.position = CharacterController.instance.transform.position;
    }
}

/*
 * Follows the character horizontally while keeping the height this object had in Awake.
 */
using UnityEngine;

public class ShadowProjection : MonoBehaviour {
    public Transform Character;
    private float shadowHeight;

    void Awake() {
        shadowHeight = transform.position.y;
    }

    void Update() {
        transform.position = new Vector3(Character.position.x, shadowHeight, Character.position.z);
    }
}

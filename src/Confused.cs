/*
 * Holds this object at the offset from parent captured in Start, while its pivot child tweens
 * through a repeating -360 degree turn about Y every 1.5 seconds.
 */
using UnityEngine;

public class Confused : MonoBehaviour {
    public GameObject parent;
    private Vector3 fromParent;

    void Start() {
        fromParent = transform.position - parent.transform.position;
        Go.to(transform.FindChild("pivot"), 1.5f, new GoTweenConfig().rotation(new Vector3(0, -360, 0), true).setIterations(-1));
    }

    void Update() {
        transform.position = parent.transform.position + fromParent;
    }
}

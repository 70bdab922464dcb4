/*
 * Destroys its own GameObject after delay seconds of scaled time, counted from Start.
 */
using UnityEngine;
using System.Collections;

public class DelayedDestroy : MonoBehaviour {
    public float delay;

    void Start() {
        StartCoroutine(SelfDestroy());
    }

    IEnumerator SelfDestroy() {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }
}

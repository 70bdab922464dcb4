/*
 * Clones a hidden template effect whenever the flag is raised and destroys the clone after the
 * delay; Update starts Play only once the previous clone is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationControlledParticle : MonoBehaviour
{
    public GameObject particle;
    public float cleanupDelay;
    public bool trigger;

    private GameObject particleInstance;

    private void Start() {
        particle.SetActive(false);
    }

    private void Update() {
        // A flag raised during playback stays set and fires after the current clone is destroyed.
        if (trigger && particleInstance == null) {
            trigger = false;
            Play();
        }       
    }

    private void Play() {
        particleInstance = (GameObject)Instantiate(particle);
        // Parenting first makes the copied local values relative to the template's parent.
        particleInstance.transform.parent = particle.transform.parent;
        particleInstance.transform.localScale = particle.transform.localScale;
        particleInstance.transform.localPosition = particle.transform.localPosition;
        particleInstance.transform.localRotation = particle.transform.localRotation;
        particleInstance.SetActive(true);
    
        StartCoroutine(Cleanup(cleanupDelay));
    }

    private IEnumerator Cleanup(float delay) {
        yield return new WaitForSeconds(delay);
        // The destroyed clone compares equal to null, reopening Update.
        Destroy(particleInstance);
    }
}

/*
 * Destroys its GameObject once its audio has played and then stopped.
 */
using UnityEngine;

public class KillSound : MonoBehaviour {
    private bool played;
    
    void Update() {
        if(audio.isPlaying) {
            played = true;
        } else {
            if (played) {
                Destroy(gameObject);
            }
        }
    }
}

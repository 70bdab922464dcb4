/*
 * Plays the configured clip through SoundManager at the set volume when Play is called.
 */
using UnityEngine;

public class PlaySoundByName : MonoBehaviour {
    public string clipName;
    public float volume = 0.5f;

    public void Play() {
        SoundManager.instance.Play(clipName, volume);
    }
}

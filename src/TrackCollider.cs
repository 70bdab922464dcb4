/*
 * An obstacle on the track. type tells how it is passed (Low: jump over, High: slide under,
 * Tall: change the lane); instadDeath kills at once; hitSoundCollection is the hit's sound.
 */
using UnityEngine;

public class TrackCollider : MonoBehaviour
{
    public TrackColliderType type;
    public bool instadDeath;
    public string hitSoundCollection = "HitGeneric";
}

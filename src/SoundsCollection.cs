using UnityEngine;
using System.Collections.Generic;

public class SoundsCollection : MonoBehaviour
{
    public List<LabeledSound> sounds;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < sounds.Count; i++)
            if (sounds[i].label == string.Empty)
                sounds[i].label = sounds[i].clip.name;	//sets up all unmanually labeled sounds to have label's name same as sounds
    }
	
    void Update()
    {

    }

    public AudioClip FindClip(string name)
    {
        for (int i = 0; i < sounds.Count; i++)
        {
            if (sounds[i].label == name)
                return sounds[i].clip;
        }

        return null;
    }
}
